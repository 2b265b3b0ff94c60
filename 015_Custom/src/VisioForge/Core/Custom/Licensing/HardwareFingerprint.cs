/*
 * Builds a per-machine identifier from three OS-specific values: a machine ID, a processor
 * description and an OS-install or board ID. They are joined with colons and hashed with SHA-256
 * into a 64-character lowercase hex string. Each reader catches its own errors and returns null,
 * and each null is replaced by a fixed placeholder, so the joined text always has three parts.
 * Only when all three readers return null does Generate append a random GUID kept in a file under
 * the application data folder, which keeps the hash stable across runs. The readers share helpers
 * for the Windows registry, plain files and short-lived child processes.
 */
namespace VisioForge.Core.Custom.Licensing
{
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// Generates a unique hardware fingerprint for this machine.
    /// </summary>
    public static class HardwareFingerprint
    {
        /// <summary>
        /// Generates a hardware fingerprint based on system identifiers.
        /// </summary>
        /// <returns>A SHA256 hash string representing the hardware ID.</returns>
        public static string Generate()
        {
            var sb = new StringBuilder();

            // Collect machine-specific identifiers
            var machineId = GetMachineId();
            var processorId = GetProcessorId();
            var osInstallId = GetOsInstallId();

            // Placeholders keep each value in its position. For example, machine "m1", no
            // processor value and OS "o1" join to "m1:unknown-cpu:o1". An empty string is not
            // null, so it is kept as empty and is not replaced.
            sb.Append(machineId ?? "unknown-machine");
            sb.Append(':');
            sb.Append(processorId ?? "unknown-cpu");
            sb.Append(':');
            sb.Append(osInstallId ?? "unknown-os");

            // Stable on-disk GUID fallback, used when none of the primary identifiers can be read.
            if (machineId == null && processorId == null && osInstallId == null)
            {
                // If the GUID file cannot be read or created, this returns null and the hash
                // covers only the three placeholders.
                var installFingerprint = GetInstallFingerprint();
                if (installFingerprint != null)
                {
                    sb.Append(':');
                    sb.Append(installFingerprint);
                }
            }

            // SHA-256 hash of the combined identifiers.
            using (var sha256 = SHA256.Create())
            {
                // SHA-256 yields 32 bytes, which BitConverter renders as "AB-CD-…". Removing the
                // dashes and lowercasing gives 64 hex characters.
                var hash = sha256.ComputeHash(Encoding.UTF8.GetBytes(sb.ToString()));
                return BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
            }
        }

        /// <summary>
        /// The source is chosen by OS, and any other platform returns null. On macOS the ioreg line
        /// has the form "IOPlatformUUID" = "value", so the '=' branch of ParseCommandOutputValue
        /// extracts it and strips the quotes.
        /// </summary>
        private static string? GetMachineId()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return GetWindowsRegistryValue(@"SOFTWARE\Microsoft\Cryptography", "MachineGuid");
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    return ReadFileContent("/etc/machine-id");
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    return ParseCommandOutputValue(RunCommand("ioreg", "-rd1 -c IOPlatformExpertDevice"), "IOPlatformUUID");
                }
            }
            catch
            {
                // Ignore errors
            }

            return null;
        }

        private static string? GetProcessorId()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    // On Windows this is the name string of the first processor entry, which
                    // describes the CPU model.
                    return GetWindowsRegistryValue(@"HARDWARE\DESCRIPTION\System\CentralProcessor\0", "ProcessorNameString");
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    // Use the cpuinfo model name combined with the board serial.
                    string? processorName = null;
                    var cpuInfo = ReadFileContent("/proc/cpuinfo");
                    if (cpuInfo != null)
                    {
                        // Only the first "model name" line is used, taking the trimmed text after
                        // its first colon.
                        var lines = cpuInfo.Split('\n');
                        foreach (var line in lines)
                        {
                            if (line.StartsWith("model name", StringComparison.OrdinalIgnoreCase))
                            {
                                var colonIndex = line.IndexOf(':');
                                if (colonIndex >= 0)
                                {
                                    processorName = line.Substring(colonIndex + 1).Trim();
                                    break;
                                }
                            }
                        }
                    }

                    // The results combine as follows: name and serial give "name:serial", serial
                    // alone gives the serial, and otherwise the name is returned, which may be
                    // null.
                    var boardSerial = ReadFileContent("/sys/class/dmi/id/board_serial");
                    if (!string.IsNullOrEmpty(boardSerial) && processorName != null)
                    {
                        return processorName + ":" + boardSerial;
                    }

                    if (!string.IsNullOrEmpty(boardSerial))
                    {
                        return boardSerial;
                    }

                    return processorName;
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    // RunCommand trims the output, and empty output comes back as an empty string,
                    // not null.
                    var result = RunCommand("sysctl", "-n machdep.cpu.brand_string");
                    return result;
                }
            }
            catch
            {
                // Ignore errors
            }

            return null;
        }

        private static string? GetOsInstallId()
        {
            try
            {
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return GetWindowsRegistryValue(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion", "ProductId");
                }

                // On Linux product_uuid is preferred and product_serial is the fallback. Empty
                // values count as missing, and if both are missing, control falls past the macOS
                // check to return null.
                if (RuntimeInformation.IsOSPlatform(OSPlatform.Linux))
                {
                    // product_uuid is a stable per-device UUID; product_serial as a secondary fallback.
                    var productUuid = ReadFileContent("/sys/class/dmi/id/product_uuid");
                    if (!string.IsNullOrEmpty(productUuid))
                    {
                        return productUuid;
                    }

                    var productSerial = ReadFileContent("/sys/class/dmi/id/product_serial");
                    if (!string.IsNullOrEmpty(productSerial))
                    {
                        return productSerial;
                    }
                }

                if (RuntimeInformation.IsOSPlatform(OSPlatform.OSX))
                {
                    // system_profiler prints "Hardware UUID: value" with no '=', so the colon
                    // branch of ParseCommandOutputValue returns the value.
                    var result = RunCommand("system_profiler", "SPHardwareDataType");
                    return ParseCommandOutputValue(result, "Hardware UUID");
                }
            }
            catch
            {
                // Ignore errors
            }

            return null;
        }

        /// <summary>
        /// Reuses the trimmed content of an existing non-empty file. Otherwise it writes a new GUID
        /// in "N" format (32 hex digits, no dashes). Any I/O failure yields null.
        /// </summary>
        private static string? GetInstallFingerprint()
        {
            try
            {
                var appData = PathHelper.ApplicationDataFolder;
                if (string.IsNullOrEmpty(appData))
                {
                    return null;
                }

                var dir = Path.Combine(appData, "VisioForge");
                var path = Path.Combine(dir, ".fingerprintid");

                if (File.Exists(path))
                {
                    var existing = File.ReadAllText(path).Trim();
                    if (!string.IsNullOrEmpty(existing))
                    {
                        return existing;
                    }
                }

                // CreateDirectory does nothing if the folder already exists, so only the first run
                // creates it.
                Directory.CreateDirectory(dir);
                var newId = Guid.NewGuid().ToString("N");
                File.WriteAllText(path, newId);
                return newId;
            }
            catch
            {
                return null;
            }
        }

        private static string? GetWindowsRegistryValue(string keyPath, string valueName)
        {
            try
            {
                // The platform is checked again so that this helper returns null off Windows
                // regardless of the caller. A missing key or value also gives null through the
                // null-conditional chain.
                if (!RuntimeInformation.IsOSPlatform(OSPlatform.Windows))
                {
                    return null;
                }

                using (var key = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(keyPath))
                {
                    return key?.GetValue(valueName)?.ToString();
                }
            }
            catch
            {
                return null;
            }
        }

        private static string? ReadFileContent(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    // Contents are trimmed, so a trailing newline, as in /etc/machine-id, does not
                    // enter the hash. Missing files and read errors both give null.
                    return File.ReadAllText(path).Trim();
                }
            }
            catch
            {
                // Ignore
            }

            return null;
        }

        /// <summary>
        /// Returns the value from the first line containing key, case-insensitively and as a
        /// substring. It prefers the text after '=' with surrounding double quotes stripped, then
        /// falls back to the text after ':'. For example, "IOPlatformUUID" = "X" yields X.
        /// </summary>
        private static string? ParseCommandOutputValue(string? output, string key)
        {
            if (string.IsNullOrEmpty(output))
            {
                return null;
            }

            var lines = output.Split('\n');
            foreach (var line in lines)
            {
                if (line.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    var equalsIndex = line.IndexOf('=');
                    if (equalsIndex >= 0)
                    {
                        var value = line.Substring(equalsIndex + 1).Trim().Trim('"');
                        if (!string.IsNullOrEmpty(value))
                        {
                            return value;
                        }
                    }

                    var colonIndex = line.IndexOf(':');
                    if (colonIndex >= 0)
                    {
                        var value = line.Substring(colonIndex + 1).Trim();
                        if (!string.IsNullOrEmpty(value))
                        {
                            return value;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Returns null if the process cannot start, times out or throws. Standard error is
        /// redirected but not collected.
        /// </summary>
        private static string? RunCommand(string command, string arguments)
        {
            try
            {
                // Output is pumped asynchronously through OutputDataReceived and BeginOutputReadLine(),
                // so a child that fills the pipe buffer cannot block while the parent waits for exit.
                using (var process = Process.Start(new ProcessStartInfo
                {
                    FileName = command,
                    Arguments = arguments,
                    RedirectStandardOutput = true,
                    RedirectStandardError = true,
                    UseShellExecute = false,
                    CreateNoWindow = true
                }))
                {
                    // Process.Start can return null when no new process is started.
                    if (process == null)
                    {
                        return null;
                    }

                    var outputBuilder = new StringBuilder();
                    process.OutputDataReceived += (_, args) =>
                    {
                        if (args.Data != null)
                        {
                            outputBuilder.AppendLine(args.Data);
                        }
                    };

                    // The handler must be attached before this call, or early output lines would
                    // be missed.
                    process.BeginOutputReadLine();

                    // The wait is capped at 5000 ms. On timeout the child is killed, a trace
                    // warning is written, and the identifier falls back to its placeholder.
                    var exited = process.WaitForExit(5000);
                    if (!exited)
                    {
                        try
                        {
                            process.Kill();
                        }
                        catch
                        {
                            // Ignore
                        }

                        Trace.TraceWarning("[VisioForge Licensing] Hardware fingerprint process timed out: {0} {1}", command, arguments);
                        return null;
                    }

                    // Drain any remaining buffered output after the process has exited.
                    process.WaitForExit();

                    // A command that prints nothing yields an empty string rather than null.
                    return outputBuilder.ToString()?.Trim();
                }
            }
            catch
            {
                return null;
            }
        }
    }
}
