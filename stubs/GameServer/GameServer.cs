/*
 * Stand-in for the game's server (not the real server): POST /waitdogs/api/t_user.php records the
 * posted uuid (and device_token when sent) in memory, prints it and answers which uuid it recorded.
 * Proxy-form requests (absolute URI, as sent through http_proxy) are routed by path.
 */
using System;
using System.Collections.Concurrent;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

public static class GameServer
{
	/// <summary>uuid -> device token ("" when none was sent).</summary>
	public static readonly ConcurrentDictionary<string, string> Users = new ConcurrentDictionary<string, string>();

	public static WebApplication Build(string[] args)
	{
		WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
		builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
		WebApplication app = builder.Build();
		app.MapPost("/waitdogs/api/t_user.php", async (HttpContext context) => {
			if (!context.Request.HasFormContentType) return Results.Text("uuid missing", statusCode: 400);
			IFormCollection form = await context.Request.ReadFormAsync();
			string uuid = form["uuid"];
			if (string.IsNullOrEmpty(uuid)) return Results.Text("uuid missing", statusCode: 400);
			string token = form.ContainsKey("device_token") ? (string)form["device_token"] : null;
			string recorded = Users.AddOrUpdate(uuid, token ?? "", (key, old) => token ?? old);
			Console.WriteLine("[GameServer] user " + uuid + " device_token=" + recorded);
			return Results.Text("registered " + uuid);
		});
		return app;
	}

	public static void Main(string[] args) { Build(args).Run(); }
}
