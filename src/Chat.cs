using System.Collections.Generic;
using ProtoBuf;

namespace ChatAPP
{
    public class Chat : IExtensible
    {
        // ChatSerializer adds to this list and never stores a new one back.
        public List<User> user = new List<User>();

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
