/*
 * Exercises the GetFiles SOAP call end to end against the service at a local address, using
 * temporary folders it creates and later deletes. The checks expect one session to keep a current
 * folder across calls, so relative paths such as "sub" and "." resolve against the folder an
 * earlier call reached; the checks must run in the order written. A second channel tests a new
 * session's starting state, and the exit code is 1 if any check failed.
 */
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using SilverlightApplication2.Web.ServiceReference1;

class Service1Test
{
    static int passed, failed;

    static Service1 NewSession()
    {
        // Cookies are kept so that calls on one channel share the server session that the
        // relative-path checks depend on.
        return new ChannelFactory<Service1>(new BasicHttpBinding { AllowCookies = true }, "http://127.0.0.1:8080/Service1.svc").CreateChannel();
    }

    // the names after the first two lines come in no set order
    static bool Lists(string[] lines, params string[] expected)
    {
        // Example: a reply of "..", dir, "a.txt", "<> sub" matches expected "..", dir, "<> sub",
        // "a.txt", since the tails sort alike.
        return lines.Take(2).SequenceEqual(expected.Take(2)) && lines.Skip(2).OrderBy(s => s).SequenceEqual(expected.Skip(2).OrderBy(s => s));
    }

    static void Check(string name, Func<bool> test)
    {
        bool ok = false;
        // A thrown exception prints its message and counts as a failure.
        try { ok = test(); } catch (Exception ex) { Console.WriteLine(ex.Message); }
        Console.WriteLine((ok ? "pass: " : "FAIL: ") + name);
        if (ok) passed++; else failed++;
    }

    static void Main()
    {
        string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()), sub = Path.Combine(dir, "sub");
        Directory.CreateDirectory(sub);
        foreach (string file in new[] { "a.txt", "b.log", "sub/c.txt", "sub/d.log" })
            File.WriteAllText(Path.Combine(dir, file), "");
        Service1 session = NewSession();
        Check("a folder and a pattern", () => Lists(session.GetFiles(dir, "*.txt"), "..", dir, "<> sub", "a.txt"));
        Check("a relative path, no pattern", () => Lists(session.GetFiles("sub", ""), "..", sub, "c.txt", "d.log"));
        // "nope" is expected under sub, and the later "." still gives sub, so a missing folder
        // must not move the current folder.
        Check("a missing folder", () => Lists(session.GetFiles("nope", ""), Path.Combine(sub, "nope"), "path does not exist")
            && Lists(session.GetFiles(".", "*.log"), "..", sub, "d.log"));
        Directory.Delete(sub, true);
        Check("a deleted folder", () => Lists(session.GetFiles(".", ""), sub, "path does not exist"));
        Service1 fresh = NewSession();
        // The first reply line is skipped and not compared.
        Check("a new session: an empty path, then the site", () => fresh.GetFiles("", "").Skip(1).SequenceEqual(new[] { "path:  is invalid", "Please try again" })
            && fresh.GetFiles(".", "")[1] == Directory.GetCurrentDirectory());
        Directory.Delete(dir, true);
        Console.WriteLine(passed + " passed, " + failed + " failed");
        Environment.Exit(failed == 0 ? 0 : 1);
    }
}
