// Stand-in for the NorviRa point-of-sale server, which commands other machines and is not rebuilt:
// it keeps each bridge's WebSocket (/ws/{token}), echoes its pings, drops its pongs, and lets a tester
// send a bridge a message (POST /send/{token}) and read the bridge's reply of the same event.
using System.Collections.Concurrent;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;

var bridges = new ConcurrentDictionary<string, Bridge>();
var builder = WebApplication.CreateBuilder(args);
// wss, as the bridge asks: the certificate and key that setup.sh makes on this machine
builder.Configuration["Kestrel:Certificates:Default:Path"] = "/usr/local/share/ca-certificates/norvira-stand-in.crt";
builder.Configuration["Kestrel:Certificates:Default:KeyPath"] = "/etc/ssl/private/norvira-stand-in.key";
var app = builder.Build();
app.UseWebSockets();

app.Map("/ws/{token}", async (HttpContext context, string token) =>
{
    if (!context.WebSockets.IsWebSocketRequest)
        return Results.BadRequest();
    var bridge = new Bridge(await context.WebSockets.AcceptWebSocketAsync(), app.Lifetime.ApplicationStopping);
    bridges[token] = bridge;
    app.Logger.LogInformation("Bridge {Token} connected", token);
    await bridge.Listen();
    bridges.TryRemove(new KeyValuePair<string, Bridge>(token, bridge));
    app.Logger.LogInformation("Bridge {Token} gone", token);
    return Results.Empty;
});

app.MapPost("/send/{token}", async (HttpRequest request, string token) =>
{
    var message = await new StreamReader(request.Body).ReadToEndAsync();
    if (!bridges.TryGetValue(token, out var bridge))
        return Results.NotFound($"No bridge connected with token {token}\n");
    var reply = await bridge.Ask(message, TimeSpan.FromSeconds(30));
    return reply == null
        ? Results.Problem("The bridge did not answer in time", statusCode: 504)
        : Results.Text(reply + "\n", "application/json");
});

app.Run("https://127.0.0.1:8010");

class Bridge(WebSocket socket, CancellationToken stopping)
{
    private readonly SemaphoreSlim sending = new(1, 1);
    private readonly ConcurrentDictionary<string, TaskCompletionSource<string>> waiting = new();

    public async Task Listen()
    {
        var buffer = new byte[64 * 1024];
        while (socket.State == WebSocketState.Open)
        {
            var text = new StringBuilder();
            WebSocketReceiveResult received;
            try
            {
                do
                {
                    received = await socket.ReceiveAsync(buffer, stopping);
                    text.Append(Encoding.UTF8.GetString(buffer, 0, received.Count));
                } while (!received.EndOfMessage);
            }
            catch (Exception ex) when (ex is WebSocketException || ex is OperationCanceledException)
            {
                return;
            }
            if (received.MessageType == WebSocketMessageType.Close)
                return;
            var name = EventOf(text.ToString());
            if (name == "ping")
                await Send(text.ToString());
            else if (name != "pong" && waiting.TryRemove(name ?? "", out var reply))
                reply.TrySetResult(text.ToString());
        }
    }

    public async Task<string?> Ask(string message, TimeSpan timeout)
    {
        var reply = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
        waiting[EventOf(message) ?? ""] = reply;
        await Send(message);
        return await Task.WhenAny(reply.Task, Task.Delay(timeout)) == reply.Task ? reply.Task.Result : null;
    }

    private async Task Send(string message)
    {
        await sending.WaitAsync();
        try
        {
            await socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None);
        }
        finally
        {
            sending.Release();
        }
    }

    private static string? EventOf(string message)
    {
        try
        {
            return JsonNode.Parse(message)?["event"]?.GetValue<string>();
        }
        catch (Exception)
        {
            return null;
        }
    }
}
