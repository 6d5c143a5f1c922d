/*
 * xUnit tests of ToolsHelper: converting between strings and lists, downloading a picture whose
 * file extension comes from the Content-Type, and deleting files by wildcard in the data
 * directory. LoadPictureServedAs finds a free local port, serves a single response from a
 * background task, calls LoadPicture against that server, and waits for the server task before the
 * listener is disposed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SocialMonitor;
using Xunit;

namespace SocialMonitor.Tests
{
    public class ToolsHelperTests
    {
        [Fact]
        public void StringToListAndBack()
        {
            // Each line is trimmed, the empty line is dropped and the repeated "a" is dropped: "
            // a", "b", "", "a" gives a, b.
            List<string> list = ToolsHelper.StringToList(" a\r\nb\n\na");
            Assert.Equal(new List<string>() { "a", "b" }, list);
            // Every item is followed by a NewLine, the last one included.
            Assert.Equal("a" + Environment.NewLine + "b" + Environment.NewLine, ToolsHelper.ListToString(list));
            // Null in gives null out, in both directions.
            Assert.Null(ToolsHelper.StringToList(null));
            Assert.Null(ToolsHelper.ListToString(null));
        }

        // Serves one response with the given Content-Type on 127.0.0.1, then calls LoadPicture
        static string LoadPictureServedAs(string contentType, string fileName)
        {
            // Port 0 makes the OS pick a free port, and the probe is stopped so that HttpListener
            // can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            using (HttpListener listener = new HttpListener())
            {
                listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
                listener.Start();
                // GetContext blocks until the request arrives, so the server runs on another task
                // while LoadPicture requests from this thread.
                Task server = Task.Run(() =>
                {
                    HttpListenerContext context = listener.GetContext();
                    byte[] body = { 1, 2, 3 };
                    context.Response.ContentType = contentType;
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    // Closing the response ends the body, so the client's download completes with
                    // the three bytes.
                    context.Response.Close();
                });
                try
                {
                    return ToolsHelper.LoadPicture("http://127.0.0.1:" + port + "/picture", fileName);
                }
                finally
                {
                    // This runs even when LoadPicture throws, waiting up to five seconds for the
                    // server before the listener is disposed.
                    server.Wait(5000);
                }
            }
        }

        [Fact]
        public void LoadPictureTakesExtensionFromContentType()
        {
            // "image/png" gives ".png", and the bytes 1, 2, 3 must be written unchanged.
            string path = LoadPictureServedAs("image/png", "toolshelper-test-picture");
            try
            {
                Assert.Equal(".png", Path.GetExtension(path));
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
            }
            finally
            {
                File.Delete(path);
            }

            try
            {
                // "text/html" maps to no image extension, so LoadPicture throws a plain Exception
                // with this message.
                Exception ex = Assert.Throws<Exception>(() => LoadPictureServedAs("text/html", "toolshelper-test-picture"));
                Assert.Equal("Unknown image type", ex.Message);
            }
            finally
            {
                // This removes any file left under the test name, whatever its extension.
                ToolsHelper.DeleteFilesWithWildcards("toolshelper-test-picture.*");
            }
        }

        [Fact]
        public void DeleteFilesWithWildcardsDeletesOnlyMatches()
        {
            // The files go in the data directory because that is where DeleteFilesWithWildcards
            // applies its pattern.
            string directory = ToolsHelper.GetDataDirectory();
            string match = Path.Combine(directory, "toolshelper-test-1.tmp");
            string other = Path.Combine(directory, "toolshelper-test-1.keep");
            File.WriteAllText(match, "x");
            File.WriteAllText(other, "x");
            try
            {
                ToolsHelper.DeleteFilesWithWildcards("toolshelper-test-*.tmp");
                Assert.False(File.Exists(match));
                // ".keep" does not match "*.tmp", so that file must survive.
                Assert.True(File.Exists(other));
            }
            finally
            {
                // Cleanup runs either way, and File.Delete does not throw for a file that is
                // already gone.
                File.Delete(match);
                File.Delete(other);
            }
        }
    }
}
