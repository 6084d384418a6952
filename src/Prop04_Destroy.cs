/*
 * Gives an animation event a parameterless hook that destroys the object at once through the base
 * Event_Destroy.
 */
using UnityEngine;

using CALNELIA.Common;

public class Prop04_Destroy : PropBase<Prop04_Destroy> {
	void Start() {}

	public void Event_destroy() {
		Event_Destroy (0f);
	}
}
