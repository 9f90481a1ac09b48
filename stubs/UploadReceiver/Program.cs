// Stand-in for the web site that Veldedex.Tools.UploadFile posts to (not that site): a plain
// HTTP receiver on 127.0.0.1 that saves each file of a multipart/form-data POST into a folder,
// prints what it got with the request's cookies, and answers "saved <name> (<n> bytes)".
// Usage: UploadReceiver.exe port [folder]   (folder default: uploads)
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;

namespace UploadReceiver
{
    class Program
    {
        static void Main(string[] args)
        {
            string folder = args.Length > 1 ? args[1] : "uploads";
            Directory.CreateDirectory(folder);
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + int.Parse(args[0]) + "/");
            listener.Start();
            Console.WriteLine("listening on http://127.0.0.1:{0}/, saving into {1}", args[0], folder);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                string answer;
                try
                {
                    answer = Save(context.Request, folder);
                    context.Response.StatusCode = 200;
                }
                catch (Exception ex)
                {
                    answer = ex.Message;
                    context.Response.StatusCode = 400;
                }
                Console.WriteLine("{0} {1} cookies: {2} -> {3}", context.Request.HttpMethod, context.Request.Url.AbsolutePath,
                    context.Request.Headers["Cookie"], answer);
                byte[] reply = Encoding.UTF8.GetBytes(answer);
                context.Response.OutputStream.Write(reply, 0, reply.Length);
                context.Response.Close();
            }
        }

        // Saves the file parts of a multipart/form-data body and names them in the answer.
        static string Save(HttpListenerRequest request, string folder)
        {
            Match boundary = Regex.Match(request.ContentType ?? "", "boundary=\"?([^\";]+)");
            if (request.HttpMethod != "POST" || !boundary.Success)
                throw new InvalidDataException("expected a multipart/form-data POST");
            MemoryStream body = new MemoryStream();
            request.InputStream.CopyTo(body);
            byte[] data = body.ToArray();
            byte[] delimiter = Encoding.ASCII.GetBytes("--" + boundary.Groups[1].Value);
            StringBuilder answer = new StringBuilder();
            int start = IndexOf(data, delimiter, 0);
            while (start >= 0)
            {
                int headersStart = start + delimiter.Length + 2;
                int headersEnd = IndexOf(data, Encoding.ASCII.GetBytes("\r\n\r\n"), headersStart);
                int next = IndexOf(data, Encoding.ASCII.GetBytes("\r\n--" + boundary.Groups[1].Value), headersStart);
                if (headersEnd < 0 || next < 0 || headersEnd > next)
                    break;
                string headers = Encoding.UTF8.GetString(data, headersStart, headersEnd - headersStart);
                Match name = Regex.Match(headers, "filename=\"([^\"]*)\"");
                if (name.Success)
                {
                    string file = Path.GetFileName(name.Groups[1].Value);
                    int length = next - headersEnd - 4;
                    using (FileStream output = File.Create(Path.Combine(folder, file)))
                        output.Write(data, headersEnd + 4, length);
                    answer.AppendFormat("{0}saved {1} ({2} bytes)", answer.Length > 0 ? ", " : "", file, length);
                }
                start = next + 2;
            }
            if (answer.Length == 0)
                throw new InvalidDataException("no file in the request");
            return answer.ToString();
        }

        static int IndexOf(byte[] data, byte[] pattern, int from)
        {
            for (int i = from; i <= data.Length - pattern.Length; i++)
            {
                int j = 0;
                while (j < pattern.Length && data[i + j] == pattern[j])
                    j++;
                if (j == pattern.Length)
                    return i;
            }
            return -1;
        }
    }
}
