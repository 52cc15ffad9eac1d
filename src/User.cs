/*
 * Holds a user's name, chat and email, and keeps unrecognised wire fields in an extension object
 * for rewriting.
 */
using ProtoBuf;

namespace ChatAPP
{
    public class User : IExtensible
    {
        public string name;
        public string chat;
        public string email;

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
