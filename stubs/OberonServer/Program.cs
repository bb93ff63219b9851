// Stand-in for the OBERON cash register web service. Start: dotnet run -- --urls http://127.0.0.1:21002
OberonServer.OberonServerApp.Create(args).Run();
