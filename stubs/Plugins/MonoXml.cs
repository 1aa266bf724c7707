// Stand-in for Mono.Xml (Mono's small XML parser): src/ConsumableShop.cs names this namespace in a using but calls nothing in it; a namespace needs a type to exist.
namespace Mono.Xml {
	public static class MonoXmlPlaceholder {
	}
}
