// Stand-in for Unity's LayerMask (an int bit mask).
namespace UnityEngine {
	public struct LayerMask {
		public int value;
		public static implicit operator int(LayerMask m) => m.value;
		public static implicit operator LayerMask(int v) => new LayerMask { value = v };
	}
}
