namespace DevLib.Utilities
{
    public static class LogWriter
    {
        private static string _path;
        private static bool _isThrowException;
        private static bool _consoleOutput;

        public static void Initialize(string name, bool isThrowException, bool consoleOutput)
        {
            _path = Path.Combine(Path.GetTempPath(), name + ".log");
            _isThrowException = isThrowException;
            _consoleOutput = consoleOutput;
        }

        public static void Info(string message)
        {
            Write("INFO", message);
        }

        public static void Error(object message)
        {
            Write("ERROR", message);
        }

        private static void Write(string level, object message)
        {
            var line = DateTime.Now + " " + level + " " + message;
            if (_consoleOutput)
                Console.WriteLine(line);
            try
            {
                File.AppendAllText(_path, line + Environment.NewLine);
            }
            catch when (!_isThrowException)
            {
            }
        }
    }
}
