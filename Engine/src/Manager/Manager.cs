// The engine's managers live in Engine.Manager; GameApp.cs uses the namespace and none is
// written yet. A namespace with no type is not seen across assemblies, so the projects that
// use it compile this file too.
namespace Engine.Manager
{
}
