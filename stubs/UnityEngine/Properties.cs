// A stand-in for the Unity engine, not the engine: the tests read what the host would see (the cursor).
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("Game.Tests")]
