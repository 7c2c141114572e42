// Stand-in for Unity's inspector attributes (plain markers with no effect).
using System;
namespace UnityEngine {
	public sealed class SerializeField : Attribute { }
	public sealed class HideInInspector : Attribute { }
	public sealed class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
	/// <summary>
	/// Adds no component, unlike Unity.
	/// </summary>
	public sealed class RequireComponent : Attribute { public RequireComponent(Type requiredComponent) { } }
}
