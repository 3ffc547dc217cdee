// Plain stand-in for Google's token endpoint and FCM's v1 send endpoint, on loopback.
// Start: dotnet run --project stubs/GoogleApis -- --urls http://127.0.0.1:5080
GoogleApis.GoogleApisStandIn.Build(args).Run();
