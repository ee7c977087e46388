// Stand-in for the Utage plug-in's UtageExtensions namespace: GameManager's `using UtageExtensions;` names nothing
// from it, so the namespace only has to exist.
namespace UtageExtensions { }
