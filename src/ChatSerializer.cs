/*
 * Serializes and deserializes ChatAPP.Chat and ChatAPP.User objects in protobuf wire format
 * through protobuf-net's ProtoWriter and ProtoReader. A type's position in knownTypes is its key:
 * GetKeyImpl maps a type to that index, and Serialize and Deserialize switch on it to reach the
 * matching Write or Read overload. A Chat holds its users as repeated field 1, each one a
 * length-prefixed nested message. Unrecognised fields are kept as extension data on read and
 * written back after the known fields.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed class ChatSerializer : ProtoBuf.Meta.TypeModel
{
        /// <summary>
        /// Rejects subclasses of Chat, then writes the user list. A null list writes nothing;
        /// otherwise each entry gets its own field-1 header, so three users become three separate
        /// field-1 records.
        /// </summary>
        private static void Write(ChatAPP.Chat obj, ProtoBuf.ProtoWriter dest) {
            if ((obj.GetType() != typeof(global::ChatAPP.Chat))) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ChatAPP.Chat), obj.GetType());
            }
    {
        global::System.Collections.Generic.List<ChatAPP.User> val = obj.user;
        if ((val != null)) {
            global::System.Collections.Generic.List<ChatAPP.User>.Enumerator en = val.GetEnumerator();
            try {
                while (en.MoveNext()) {
                    global::ChatAPP.User item = en.Current;
                    ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
                    // StartSubItem and EndSubItem wrap the nested User write so its bytes get the
                    // length prefix that the String wire type needs. The token must go back to the
                    // matching EndSubItem.
                    ProtoBuf.SubItemToken token = ProtoBuf.ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoBuf.ProtoWriter.EndSubItem(token, dest);
                }
            }
            finally {
                en.Dispose();
            }
        }
    }
    // Re-emits the unknown fields that Read stored on this object, so they survive a
    // read-then-write round trip.
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
        }
        /// <summary>
        /// Reads fields until ReadFieldHeader returns zero at the end of the message. obj is
        /// created and registered with NoteObject on the first field, and an input with no fields
        /// still yields a new empty Chat.
        /// </summary>
        private static global::ChatAPP.Chat Read(global::ChatAPP.Chat obj, ProtoBuf.ProtoReader reader) {
            int field;
            while ((0 < (field = reader.ReadFieldHeader()))) {
                switch (field) {
                    default:
                        if ((obj == null)) {
                            obj = new global::ChatAPP.Chat();
                            ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        }
                        // Unrecognised field numbers are stored as extension data rather than
                        // dropped.
                        reader.AppendExtensionData(obj);
                        break;
                    case 1:
                    {
                        if ((obj == null)) {
                            obj = new global::ChatAPP.Chat();
                            ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        }
                        // Adds to any existing list instead of replacing it, so users from a
                        // merged input accumulate.
                        global::System.Collections.Generic.List<ChatAPP.User> tmp = obj.user;
                        if ((tmp == null)) {
                            tmp = new global::System.Collections.Generic.List<ChatAPP.User>();
                            obj.user = tmp;
                        }
                        int fieldNumber = reader.FieldNumber;
                        // Reads back-to-back field-1 records in one pass. TryReadFieldHeader
                        // advances only when the next header carries the same number. For example,
                        // users A, B and C in a row are read in one do-while, and a different
                        // field ends the loop.
                        do {
                            ProtoBuf.SubItemToken token = ProtoBuf.ProtoReader.StartSubItem(reader);
                            global::ChatAPP.User item = Read((global::ChatAPP.User)null, reader);
                            ProtoBuf.ProtoReader.EndSubItem(token, reader);
                            tmp.Add(item);
                        }
                        while (reader.TryReadFieldHeader(fieldNumber));
                        // Returns to the outer loop, whose ReadFieldHeader picks up the header
                        // that TryReadFieldHeader left unread.
                        continue;
                    }
                }
            }
            if ((obj == null)) {
                obj = new global::ChatAPP.Chat();
                ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }

        /// <summary>
        /// Writes name, chat and email as string fields 1, 2 and 3, skipping any that are null.
        /// </summary>
        private static void Write(ChatAPP.User obj, ProtoBuf.ProtoWriter dest) {
            if ((obj.GetType() != typeof(global::ChatAPP.User))) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::ChatAPP.User), obj.GetType());
            }
    {
        string tmp = obj.name;
        if ((tmp != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(tmp, dest);
        }
    }
    {
        string tmp = obj.chat;
        if ((tmp != null)) {
            ProtoBuf.ProtoWriter.WriteFieldHeader(2, ProtoBuf.WireType.String, dest);
            ProtoBuf.ProtoWriter.WriteString(tmp, dest);
        }
    }
    {
        string tmp = obj.email;
        if ((tmp != null)) {
            // An empty email is handled like null and omitted, so no field 3 is written for "".
            if ((tmp == "")) {
                tmp = null;
            }
            if ((tmp != null)) {
                ProtoBuf.ProtoWriter.WriteFieldHeader(3, ProtoBuf.WireType.String, dest);
                ProtoBuf.ProtoWriter.WriteString(tmp, dest);
            }
        }
    }
    ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
        }
        /// <summary>
        /// Uses the same lazy creation as the Chat reader. A null result from ReadString leaves the
        /// property as it was.
        /// </summary>
        private static global::ChatAPP.User Read(global::ChatAPP.User obj, ProtoBuf.ProtoReader reader) {
            int field;
            while ((0 < (field = reader.ReadFieldHeader()))) {
                string tmp;
                switch (field) {
                    default:
                        if ((obj == null)) {
                            obj = new global::ChatAPP.User();
                            ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        }
                        reader.AppendExtensionData(obj);
                        break;
                    case 1:
                        if ((obj == null)) {
                            obj = new global::ChatAPP.User();
                            ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        }
                        tmp = reader.ReadString();
                        if ((tmp != null)) {
                            obj.name = tmp;
                        }
                        break;
                    case 2:
                        if ((obj == null)) {
                            obj = new global::ChatAPP.User();
                            ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        }
                        tmp = reader.ReadString();
                        if ((tmp != null)) {
                            obj.chat = tmp;
                        }
                        break;
                    case 3:
                        if ((obj == null)) {
                            obj = new global::ChatAPP.User();
                            ProtoBuf.ProtoReader.NoteObject(obj, reader);
                        }
                        tmp = reader.ReadString();
                        if ((tmp != null)) {
                            obj.email = tmp;
                        }
                        break;
                }
            }
            if ((obj == null)) {
                obj = new global::ChatAPP.User();
                ProtoBuf.ProtoReader.NoteObject(obj, reader);
            }
            return obj;
        }
    
    /// <summary>
    /// The array order defines the keys: Chat is 0 and User is 1, matching the switch cases below.
    /// Reordering it without changing the switches would send objects to the wrong Write or Read.
    /// </summary>
    private static readonly System.Type[] knownTypes = new System.Type[] {
            typeof(global::ChatAPP.Chat),
            typeof(global::ChatAPP.User)};
    
    protected override int GetKeyImpl(System.Type type) {
        // Array.IndexOf returns -1 for a type not in the array.
        return global::System.Array.IndexOf(knownTypes, type);
    }
    
    /// <summary>
    /// Casts value to the type for its key; any key other than 0 or 1 writes nothing.
    /// </summary>
    protected override void Serialize(int MetaKey, object value, ProtoBuf.ProtoWriter dest) {
        switch (MetaKey) {
            case 0:
                Write(((global::ChatAPP.Chat)(value)), dest);
                return;
            case 1:
                Write(((global::ChatAPP.User)(value)), dest);
                return;
            default:
                return;
        }
    }
    
    /// <summary>
    /// When value is null, the Read overload creates a new object; otherwise fields are merged into
    /// the given instance. Other keys return null.
    /// </summary>
    protected override object Deserialize(int MetaKey, object value, ProtoBuf.ProtoReader source) {
        switch (MetaKey) {
            case 0:
                return Read(((global::ChatAPP.Chat)(value)), source);
            case 1:
                return Read(((global::ChatAPP.User)(value)), source);
            default:
                return null;
        }
    }
}
