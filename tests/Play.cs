using System.Text.RegularExpressions;

// The engine stand-in is static state, as Unity is: one test at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Base of the tests: each test starts the game afresh through the example host and plays it with
/// the host's typed commands, collecting what the game prints.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Console.SetOut(output);
        Host.Start();
    }

    /// <summary>Acts the commands in order and returns what they printed.</summary>
    protected string Do(params string[] commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var c in commands) Host.Command(c);
        return output.ToString().Substring(start);
    }

    /// <summary>The text of NAME in a `show` listing, or null when it isn't shown.</summary>
    protected string Text(string name)
    {
        var m = Regex.Match(Do("show"), "^" + Regex.Escape(name) + ": (.*)$", RegexOptions.Multiline);
        return m.Success ? m.Groups[1].Value.TrimEnd('\r') : null;
    }
}
