// Stands in for the old UnityScript runtime that twelve scripts import and use nothing from:
// the three namespaces, declared empty. Compiled into the scripts' own assembly, since an empty
// namespace does not cross to another assembly.
namespace Boo.Lang { }
namespace Boo.Lang.Runtime { }
namespace UnityScript.Lang { }
