/*
 * Launches the packaged Python core with the bundled pythonw interpreter, hands it the native
 * client's path, and waits so it can return the core's exit code. Both files are first checked
 * under the application base directory. A missing file or a failed start shows an error box and
 * returns 2.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.InteropServices;

internal static class Program
{
    [DllImport("user32.dll", CharSet = CharSet.Unicode)]
    private static extern int MessageBoxW(nint owner, string text, string caption, uint type);

    [STAThread]
    private static int Main(string[] args)
    {
        string root = AppContext.BaseDirectory;
        string python = Path.Combine(root, "runtime", "pythonw.exe");
        string native = Path.Combine(root, "native", "Haven.Desktop.exe");
        if (!File.Exists(python) || !File.Exists(native))
        {
            return Fail("[HAVEN.CORE.STARTUP_FAILED] The packaged runtime or native client is missing. Restore the verified package.");
        }

        try
        {
            var startInfo = new ProcessStartInfo(python)
            {
                WorkingDirectory = root,
                UseShellExecute = false,
                CreateNoWindow = true,
            };
            // -I isolates the interpreter, -S skips the site module and -B stops .pyc writing; the
            // inline code pops root from argv so haven.desktop sees only the caller's arguments,
            // then puts root first and runtime\packages last on sys.path.
            string[] bootstrap =
            {
                "-I", "-S", "-B", "-c",
                "import runpy,sys,os; root=sys.argv.pop(1); sys.path.insert(0,root); sys.path.append(os.path.join(root,'runtime','packages')); runpy.run_module('haven.desktop',run_name='__main__')",
                root,
            };
            foreach (string value in bootstrap) startInfo.ArgumentList.Add(value);
            // Caller arguments follow root, so after the pop they reach the module ahead of
            // --native-path.
            foreach (string value in args) startInfo.ArgumentList.Add(value);
            startInfo.ArgumentList.Add("--native-path");
            startInfo.ArgumentList.Add(native);
            startInfo.Environment["HAVEN_NATIVE_CLIENT"] = native;
            startInfo.Environment["HAVEN_SKIP_NATIVE_BUILD"] = "1";
            startInfo.Environment.Remove("PYTHONPATH");
            startInfo.Environment.Remove("PYTHONHOME");
            using var process = Process.Start(startInfo);
            if (process == null)
            {
                return Fail("[HAVEN.CORE.STARTUP_FAILED] Core could not be started.");
            }
            // Blocks until the core exits so this launcher's exit code mirrors the child's.
            process.WaitForExit();
            return process.ExitCode;
        }
        catch
        {
            return Fail("[HAVEN.CORE.STARTUP_FAILED] Core could not be started. Inspect the selected installation's private diagnostics.");
        }
    }

    private static int Fail(string message)
    {
        _ = MessageBoxW(nint.Zero, message, "HAVEN", 0x00000010);
        return 2;
    }
}
