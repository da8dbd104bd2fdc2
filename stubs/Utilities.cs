// Stand-in for the PlayStation Mobile SDK (the host), not the SDK itself: the project only names
// this namespace in using lines. A namespace with no type is not kept in the built library, so it
// holds one empty internal type.
namespace Sce.PlayStation.Core.Utilities {
	internal static class Placeholder {
	}
}
