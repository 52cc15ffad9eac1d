/*
 * Writes FILE from NAME CHAT EMAIL triples when any follow it, then reads FILE back and prints
 * each user tab-separated.
 */
using System;
using System.IO;
using ChatAPP;

if (args.Length == 0)
{
    Console.Error.WriteLine("usage: example FILE [NAME CHAT EMAIL]...");
    return 1;
}

var serializer = new ChatSerializer();
if (args.Length > 1)
{
    var chat = new Chat();
    // Only full triples count: with six args, one user is added and the last two are skipped.
    for (int i = 1; i + 2 < args.Length; i += 3)
    {
        chat.user.Add(new User { name = args[i], chat = args[i + 1], email = args[i + 2] });
    }
    using (var file = File.Create(args[0]))
    {
        serializer.Serialize(file, chat);
    }
}

using (var file = File.OpenRead(args[0]))
{
    var chat = (Chat)serializer.Deserialize(file, null, typeof(Chat));
    foreach (var user in chat.user)
    {
        Console.WriteLine($"{user.name}\t{user.chat}\t{user.email}");
    }
}
return 0;
