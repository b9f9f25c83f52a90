// The game server stand-in: serves on WELNEREL_SERVER (or --urls), http://127.0.0.1:5080 when neither is set.
WelneRel.GameServer.Server.Create(args).Run();
