/*
 * Declares hooks that load a texture for an atlas page from a path and unload it, plus texture
 * wrap modes.
 */
using Debug = UnityEngine.Debug;
using StreamReader = System.IO.StreamReader;

namespace Spine {
	public interface TextureLoader {
		void Load (AtlasPage page, string path);

		void Unload (object texture);
	}

	public enum TextureWrap {
		MirroredRepeat, ClampToEdge, Repeat
	}
}
