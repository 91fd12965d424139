// Stand-in for the game's highscore server: serves on 127.0.0.1 only and starts with no entries.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Web;
using System.Xml.Linq;

public class HighscoreServer
{
	readonly HttpListener listener = new HttpListener();
	readonly List<(string Name, int Level, int Score)> entries = new List<(string, int, int)>();
	readonly int port;

	public HighscoreServer(int port)
	{
		this.port = port;
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
	}

	public string Url => "http://127.0.0.1:" + port + "/game/";

	public static int FreePort()
	{
		var l = new TcpListener(IPAddress.Loopback, 0);
		l.Start();
		int p = ((IPEndPoint)l.LocalEndpoint).Port;
		l.Stop();
		return p;
	}

	public void Start()
	{
		listener.Start();
		Task.Run(Loop);
	}

	public void Stop() => listener.Close();

	async Task Loop()
	{
		while (listener.IsListening)
		{
			HttpListenerContext ctx;
			try { ctx = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			try { Handle(ctx); }
			catch (Exception) { ctx.Response.Abort(); }
		}
	}

	void Handle(HttpListenerContext ctx)
	{
		string path = ctx.Request.Url.AbsolutePath, method = ctx.Request.HttpMethod;
		if (method == "GET" && path.EndsWith("/kopnijsobie.xml"))
			Reply(ctx, 200, "text/xml", Xml());
		else if (method == "POST" && path.EndsWith("/save.php"))
		{
			bool ok = Save(new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd());
			Reply(ctx, ok ? 200 : 400, "text/plain", ok ? "ok" : "bad request");
		}
		else
			Reply(ctx, 404, "text/plain", "not found");
	}

	bool Save(string body)
	{
		var form = HttpUtility.ParseQueryString(body);
		if (form["action"] != "save" || form["data"] == null)
			return false;
		var data = HttpUtility.ParseQueryString(form["data"]);
		string name = data["name"];
		if (name == null || !int.TryParse(data["level"], out int level) || !int.TryParse(data["score"], out int score))
			return false;
		lock (entries)
			entries.Add((name, level, score));
		return true;
	}

	string Xml()
	{
		List<(string Name, int Level, int Score)> sorted;
		lock (entries)
			sorted = entries.OrderByDescending(e => e.Score).ToList();
		var players = new XElement("Players", sorted.Select(e => new XElement("Player", new XAttribute("name", e.Name), new XElement("Level", e.Level), new XElement("Score", e.Score))));
		return new XDocument(new XElement("PlayerCollection", players)).ToString();
	}

	static void Reply(HttpListenerContext ctx, int status, string type, string text)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(text);
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = type + "; charset=utf-8";
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}

	static void Main(string[] args)
	{
		var server = new HighscoreServer(args.Length > 0 ? int.Parse(args[0]) : 8080);
		server.Start();
		Console.WriteLine(server.Url);
		var done = new ManualResetEventSlim();
		Console.CancelKeyPress += (s, e) => { e.Cancel = true; done.Set(); };
		Task.Run(() => { while (Console.In.ReadLine() != null) { } done.Set(); });
		done.Wait();
		server.Stop();
	}
}
