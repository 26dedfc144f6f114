/*
 * Caches one MLog per name under a shared base directory. Initialize must run before Get. Get
 * returns the same instance for a repeated name, and names are compared case-sensitively.
 */
using System;
using System.Collections.Generic;
using System.IO;

#nullable enable

namespace Common.SimpleLogger
{
    public static class MLogManager
    {
        private static readonly Dictionary<string, MLog> _loggers = new();
        private static readonly object _lock = new();
        private static string? _baseDir;

        public static void Initialize(string baseDir)
        {
            // Calling this again changes the directory only for loggers created afterwards; cached
            // ones keep their old directory.
            _baseDir = baseDir;
            Directory.CreateDirectory(baseDir);
        }

        public static MLog Get(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                throw new ArgumentException("Logger name required", nameof(name));

            if (_baseDir == null)
                throw new InvalidOperationException("MLogManager not initialized");

            lock (_lock)
            {
                if (_loggers.TryGetValue(name, out var logger))
                    return logger;

                logger = new MLog(_baseDir, name);
                _loggers[name] = logger;
                return logger;
            }
        }

        public static void Shutdown()
        {
            lock (_lock)
            {
                foreach (var logger in _loggers.Values)
                    logger.Dispose();

                // After clearing, a later Get creates a fresh logger for the same name, because
                // _baseDir is kept.
                _loggers.Clear();
            }
        }
    }
}
