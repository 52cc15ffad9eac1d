using System.Collections.Generic;
using ProtoBuf;

namespace ChatAPP
{
    public class Chat : IExtensible
    {
        // ChatSerializer adds to this list, or stores a new one here when it is null.
        public List<User> user = new List<User>();

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
