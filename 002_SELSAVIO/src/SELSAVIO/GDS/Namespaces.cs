// SELSAVIO.GDS and GameDataStore are imported by the game data's callers (GDS.cs, the map
// dialogs); the game data itself lives in the global namespace.
namespace SELSAVIO.GDS { }
namespace GameDataStore { }
