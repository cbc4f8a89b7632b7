// Stand-in for the Unity engine: the scripts name these namespaces in usings only, and a namespace
// exists in an assembly only through a type.
namespace DWellTools { internal class Namespace { } }
namespace UnityEngine.Events { internal class Namespace { } }
