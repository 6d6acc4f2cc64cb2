// Stand-in for the Unity engine: an object's place in the world and in the tree of objects.
// A parent's position and rotation carry over to its children; its scale does not.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1, 1, 1);
		internal Quaternion localRotation = Quaternion.identity;
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 position {
			get { return this.parentTransform == null ? this.localPosition : this.parentTransform.position + this.parentTransform.rotation * this.localPosition; }
			set { this.localPosition = this.parentTransform == null ? value : this.parentTransform.rotation.inverse * (value - this.parentTransform.position); }
		}

		public Quaternion rotation {
			get { return this.parentTransform == null ? this.localRotation : this.parentTransform.rotation * this.localRotation; }
			set { this.localRotation = this.parentTransform == null ? value : this.parentTransform.rotation.inverse * value; }
		}

		public Vector3 forward { get { return this.rotation * Vector3.forward; } }

		/// <summary>
		/// Setting the parent keeps the world position and rotation.
		/// </summary>
		public Transform parent {
			get { return this.parentTransform; }
			set {
				Vector3 position = this.position;
				Quaternion rotation = this.rotation;
				if (this.parentTransform != null) {
					this.parentTransform.children.Remove(this);
				}
				this.parentTransform = value;
				if (value != null) {
					value.children.Add(this);
				}
				this.position = position;
				this.rotation = rotation;
			}
		}

		public Transform GetChild(int index) {
			return this.children[index];
		}

		public IEnumerator GetEnumerator() {
			return this.children.ToArray().GetEnumerator();
		}

		public void LookAt(Vector3 worldPosition) {
			this.rotation = Quaternion.LookRotation(worldPosition - this.position);
		}
	}
}
