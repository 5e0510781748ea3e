// Stand-in for the Driver of a .NET build of FOP. It renders nothing itself: run() hands the FO
// text to Debian's `fop` command (Apache FOP) and copies what fop writes into the output stream.
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace org.apache.fop.apps
{
    public class Driver
    {
        public const int RENDER_PDF = 1;

        private readonly org.xml.sax.InputSource input;
        private readonly java.io.ByteArrayOutputStream output;
        private string format;

        public Driver(org.xml.sax.InputSource input, java.io.ByteArrayOutputStream output)
        {
            this.input = input;
            this.output = output;
        }

        public void setRenderer(int renderer)
        {
            format = renderer == RENDER_PDF ? "-pdf" : throw new System.ArgumentException("Unknown renderer " + renderer);
        }

        public void run()
        {
            ProcessStartInfo start = new ProcessStartInfo("fop", "-fo - " + format + " -")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                StandardInputEncoding = new UTF8Encoding(false)
            };
            using Process fop = Process.Start(start);
            Task<string> error = fop.StandardError.ReadToEndAsync();
            MemoryStream result = new MemoryStream();
            Task copy = fop.StandardOutput.BaseStream.CopyToAsync(result);
            // The text goes to fop as UTF-8, so its XML declaration must name UTF-8 too.
            fop.StandardInput.Write(Regex.Replace(input.characterStream.text, @"^(<\?xml[^>]*encoding\s*=\s*)(['""])[^'""]*\2", "$1$2UTF-8$2"));
            fop.StandardInput.Close();
            copy.Wait();
            fop.WaitForExit();
            if (fop.ExitCode != 0)
            {
                // Drop the launcher's own "[warning] ... Unable to locate ..." lines.
                throw new System.Exception(Regex.Replace(error.Result, @"^\[warning\].*\n", "", RegexOptions.Multiline).Trim());
            }
            result.WriteTo(output.buffer);
        }
    }
}
