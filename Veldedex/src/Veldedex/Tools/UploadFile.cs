using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.IO;
using System.Collections.Specialized;

namespace Veldedex.Tools
{
    /// <summary>
    /// 文件上传类
    /// </summary>
    public class UploadFile
    { 
        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="uploadfile">文件上传路径</param>
        /// <param name="url">文件上传对应地址</param>
        /// <param name="descriptionName">可上传文件描述名</param>
        /// <param name="contenttype">可上传ContentType</param>
        /// <param name="cookies">Cookies</param>
        /// <returns>返回地址</returns>
        public string Upload(string uploadfile, string url, string descriptionName, string contenttype, CookieContainer cookies)
        {
            // GetMultipartBytes fills this collection with the Content-Type (including the
            // boundary) and the Content-Length of the body.
            NameValueCollection header = new NameValueCollection();
            byte[] buffer = GetMultipartBytes(uploadfile, descriptionName, contenttype, header);
            HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
            req.CookieContainer = cookies;
            req.ContentType = header["Content-Type"];
            // ContentLength must equal buffer.Length exactly, and both come from the same
            // calculation.
            req.ContentLength = long.Parse(header["Content-Length"]);
            req.Method = "POST";
            Stream stream = req.GetRequestStream();
            stream.Write(buffer, 0, buffer.Length);
            WebResponse response = req.GetResponse();
            Stream responseStream = response.GetResponseStream();
            StreamReader sr = new StreamReader(responseStream);
            return sr.ReadToEnd();
        }

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="uploadfile">文件上传路径</param>
        /// <param name="url">文件上传对应地址</param>
        /// <returns>返回地址</returns>
        public string Upload(string uploadfile, string url)
        {
            //将IE中Cookie赋值到Cookie容器
            CookieContainer cookies = new CookieContainer();
            CookieManager.getIECookie(url, cookies);
            // Empty strings make GetMultipartBytes fall back to field name "file" and type
            // application/octet-stream.
            return Upload(uploadfile, url, "", "", cookies);
        }

        private static byte[] GetMultipartBytes(string uploadfile, string descriptionName, string contenttype, NameValueCollection header)
        {

            if (descriptionName == null || descriptionName.Length == 0) descriptionName = "file";
            if (contenttype == null || contenttype.Length == 0) contenttype = "application/octet-stream";
            // The boundary is the current tick count in hex, so it changes with each call.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            header.Add("Content-Type", "multipart/form-data; boundary=" + boundary);
            StringBuilder sbSplit = new StringBuilder();
            sbSplit.Append("--");
            sbSplit.Append(boundary);
            sbSplit.Append("\r\n");
            sbSplit.Append("Content-Disposition: form-data; name=\"");
            sbSplit.Append(descriptionName);
            sbSplit.Append("\"; filename=\"");
            sbSplit.Append(
            Path.GetFileName(uploadfile));
            sbSplit.Append("\"");
            sbSplit.Append("\r\n");
            sbSplit.Append("Content-Type: ");
            sbSplit.Append(contenttype);
            sbSplit.Append("\r\n");
            sbSplit.Append("\r\n");
            string tempString = sbSplit.ToString();
            byte[] splitBegin = Encoding.UTF8.GetBytes(tempString);
            // The boundary consists only of ASCII characters, so ASCII encoding yields the same
            // bytes as UTF-8 would.
            byte[] splitEnd = Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            FileStream fileStream = new FileStream(uploadfile, FileMode.Open, FileAccess.Read);
            // The whole body, including the entire file, is held in one array, so the file size is
            // limited by available memory and array size.
            long length = splitBegin.Length + fileStream.Length + splitEnd.Length;
            header.Add("Content-Length", length.ToString());
            byte[] buffer = new byte[length];
            splitBegin.CopyTo(buffer, 0);
            // For an empty file the chunk is zero bytes long, Read returns 0, and the body is just
            // the header and the closing delimiter.
            byte[] filebuffer = new byte[Math.Min(4096, (int)fileStream.Length)];
            int read = 0;
            int offset = 0;
            while ((read = fileStream.Read(filebuffer, 0, filebuffer.Length)) != 0)
            {
                // File bytes go directly after the part header, and offset tracks how many bytes
                // have been copied so far.
                Array.Copy(filebuffer, 0, buffer, splitBegin.Length + offset, read);
                offset += read;
            }
            fileStream.Close();
        splitEnd.CopyTo(buffer, splitBegin.Length + offset);
        return buffer;
        }
    }
}
