using System;
using System.IO;
using Example;

namespace Tests
{
    // A fresh run of the game as the example starts it, with its own PlayerPrefs folder and the console captured.
    public sealed class GameRun : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        readonly StringWriter output = new StringWriter();
        readonly TextWriter console = Console.Out;

        public GameRun()
        {
            Console.SetOut(output);
            Host.Start(DataDir);
        }

        public string Output { get { return output.ToString(); } }

        // Runs the commands and returns what they printed.
        public string Do(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (string c in commands)
                Host.Execute(c);
            return output.ToString().Substring(from);
        }

        public void Dispose()
        {
            Console.SetOut(console);
            try { Directory.Delete(DataDir, true); } catch (IOException) { }
        }
    }
}
