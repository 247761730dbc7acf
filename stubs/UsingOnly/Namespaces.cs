// Stands in for the SimpleJSON library, whose namespace the game names only in `using` lines
// (no type of it is used). A namespace reaches the game's assembly only through a type in it,
// so it holds one marker.
namespace SimpleJSON { internal static class NamespaceMarker { } }
