// Stand-in for a third-party sound asset's namespace. Four scripts import it and call nothing in it,
// so the namespace is all they need; a namespace reaches another assembly only through a type in it.
namespace DigitalRuby.SoundManagerNamespace
{
	internal static class Namespace { }
}
