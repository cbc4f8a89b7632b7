// Stand-in for the free-item spreadsheet service: serves the CSV file named on the command line
// (default stubs/Sheets/free_items.csv, from the project root) as text/csv for any path on
// 127.0.0.1 at the port given (default 8089). Usage: dotnet run --project stubs/Sheets [file] [port]
using System;
using System.IO;
using System.Net;
using System.Text;

string file = args.Length > 0 ? args[0] : "stubs/Sheets/free_items.csv";
string port = args.Length > 1 ? args[1] : "8089";
HttpListener listener = new HttpListener();
listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
listener.Start();
Console.WriteLine("serving " + file + " on http://127.0.0.1:" + port + "/");
while (true)
{
    HttpListenerContext context = listener.GetContext();
    byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(file));
    context.Response.ContentType = "text/csv";
    context.Response.OutputStream.Write(body);
    context.Response.Close();
}
