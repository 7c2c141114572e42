// Stand-in for Unity's Joint and FixedJoint (plain: keeps connectedBody; a body with a joint is held still by Physics.Step).
namespace UnityEngine {
	public class Joint : Component {
		public Rigidbody connectedBody;
		public float breakForce = Mathf.Infinity;
	}
	public class FixedJoint : Joint { }
}
