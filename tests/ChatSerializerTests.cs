/*
 * Checks ChatSerializer against fixed byte sequences: a two-user Chat round trip in order, an
 * empty email left out, unknown fields kept, empty input, and a refused User subclass. Each helper
 * makes a fresh serializer and MemoryStream, so tests share no state.
 */
using System;
using System.IO;
using ChatAPP;
using Xunit;

public class ChatSerializerTests
{
    private static byte[] Write(object obj)
    {
        var stream = new MemoryStream();
        new ChatSerializer().Serialize(stream, obj);
        // ToArray copies everything written whatever the stream position is, so no rewind is
        // needed.
        return stream.ToArray();
    }

    /// <summary>
    /// value is the object to read into; null lets the serializer create one of the given type.
    /// </summary>
    private static object Read(byte[] data, Type type, object value = null)
    {
        return new ChatSerializer().Deserialize(new MemoryStream(data), value, type);
    }

    private static User NewUser(string name, string chat, string email)
    {
        return new User { name = name, chat = chat, email = email };
    }

    [Fact]
    public void ChatOfTwoUsersIsWrittenAndReadBackInOrder()
    {
        var chat = new Chat();
        chat.user.Add(NewUser("ann", "hello all", "ann@example.com"));
        chat.user.Add(NewUser("bob", "hi ann", "bob@example.com"));

        byte[] data = Write(chat);
        // The expected hex pins the exact byte layout, so any change in field order or encoding
        // fails here.
        Assert.Equal("0A210A03616E6E120968656C6C6F20616C6C1A0F616E6E406578616D706C652E636F6D"
            + "0A1E0A03626F621206686920616E6E1A0F626F62406578616D706C652E636F6D", Convert.ToHexString(data));

        var back = (Chat)Read(data, typeof(Chat));
        Assert.Equal(2, back.user.Count);
        Assert.Equal(("ann", "hello all", "ann@example.com"), (back.user[0].name, back.user[0].chat, back.user[0].email));
        Assert.Equal(("bob", "hi ann", "bob@example.com"), (back.user[1].name, back.user[1].chat, back.user[1].email));

        // A Chat whose list is null gets a new list holding the users read.
        back = (Chat)Read(data, typeof(Chat), new Chat { user = null });
        Assert.Equal(new[] { "ann", "bob" }, back.user.ConvertAll(u => u.name));
    }

    [Fact]
    public void EmptyEmailIsNotWrittenAndReadsBackNull()
    {
        byte[] data = Write(NewUser("bob", "hi ann", ""));
        Assert.Equal("0A03626F621206686920616E6E", Convert.ToHexString(data));

        var back = (User)Read(data, typeof(User));
        Assert.Equal("bob", back.name);
        Assert.Null(back.email);
    }

    [Fact]
    public void UnknownFieldsAreKeptAndWrittenAgain()
    {
        // ann holds an unknown field 4 between name and chat; an unknown field 2 stands between the users.
        byte[] data = Convert.FromHexString("0A120A03616E6E2007120968656C6C6F20616C6C1001"
            + "0A0D0A03626F621206686920616E6E");

        var back = (Chat)Read(data, typeof(Chat));
        Assert.Equal(new[] { "ann", "bob" }, back.user.ConvertAll(u => u.name));
        // ann's chat is still read after the skipped field 4.
        Assert.Equal("hello all", back.user[0].chat);

        // Kept fields are written after the known ones.
        Assert.Equal("0A120A03616E6E120968656C6C6F20616C6C2007"
            + "0A0D0A03626F621206686920616E6E1001", Convert.ToHexString(Write(back)));
    }

    [Fact]
    public void EmptyInputReadsAsEmptyChat()
    {
        // Zero bytes still give a Chat, holding its initialised empty list.
        var back = (Chat)Read(new byte[0], typeof(Chat));
        Assert.NotNull(back);
        Assert.Empty(back.user);
    }

    /// <summary>
    /// Guest adds nothing; only its runtime type differs from User.
    /// </summary>
    private class Guest : User { }

    [Fact]
    public void SubclassOfUserIsRefusedOnWrite()
    {
        var chat = new Chat();
        chat.user.Add(new Guest());
        // Writing throws because the element's runtime type is Guest rather than exactly User.
        Assert.Throws<InvalidOperationException>(() => Write(chat));
    }
}
