using UnityEngine;
using System.Collections;

public class AnimAttacher : MonoBehaviour {
	
	public class OriginalScaleAndPosition {
		public Vector3 origScale;
		public Vector3 origPosition;
	}
	
	private static AnimAttacher instance;
	
	// GameObject the animation is attached to, as the key, and its original
	// scale and position (before attaching) as the value
	private Hashtable allAnimGOs = new Hashtable();
		
	// parent GameObject as the key and the child game object added
	// to it as the value
	private Hashtable allAddChildGOs = new Hashtable();

	void Awake() {
		// Instance() returns null until some Awake has run; the latest one wins.
		instance = this;
	}
	
	public static AnimAttacher Instance() {
		return instance;
	}
	
	// check if the go has had an animation attached to it
	public bool HasAnim(GameObject go) {
		return allAnimGOs.Contains(go);
	}
	
	public GameObject AttachAnim(GameObject go, string animPrefabPath) {
		
		// Detaching first restores the saved values before new ones are taken, and avoids a
		// duplicate-key exception from Hashtable.Add.
		DetachAnim(go);
		
		Vector3 origScale = go.transform.localScale;
		
		Vector3 origPosition = go.transform.localPosition;
		
		OriginalScaleAndPosition so = new OriginalScaleAndPosition();
		so.origScale = origScale;
		so.origPosition = origPosition;
		
		GameObject animGameObj = Instantiate(Resources.Load(animPrefabPath)) as GameObject;
		
		//reparent the anim to have the same as as the one 
		// we're attached to and then make this 
		// gameobject a child of this anim
		animGameObj.transform.parent = go.transform.parent;
		animGameObj.transform.localPosition = go.transform.localPosition;

		// Setting parent keeps the world transform, so localScale is rescaled by the anim's scale;
		// the line below puts it back.
		go.transform.parent = animGameObj.transform;
		go.transform.localPosition = Vector3.zero;
		
		// restore scale
		go.transform.localScale = origScale;
		
		// keep track of the original scale and position, keyed by the game object
		allAnimGOs.Add(go, so);
		
		return animGameObj;
	}
	
	public void DetachAnim(GameObject go) {
		if (allAnimGOs.Contains(go)) {
			OriginalScaleAndPosition so = allAnimGOs[go] as OriginalScaleAndPosition;
			// Requires go to still be the direct child of the anim object it was wrapped in.
			GameObject animGameObj = go.transform.parent.gameObject;
		
			// the anim gameobject and the child gameobject are swapped
			go.transform.parent = animGameObj.transform.parent;
			
			// set the position and scale to what it was before we attached the 
			// animation
			go.transform.localPosition = so.origPosition;
			go.transform.localScale = so.origScale;
			
			//kill the anim game object
			DestroyImmediate(animGameObj, true);
			
			allAnimGOs.Remove(go);
		}
	}
	
	// Use this to add a child gameobject off an arbitrary other object
	// in such a way it can be (easily) removed
	public GameObject AddChildGO(
		GameObject go, 
		string childPrefabPath, 
		Vector3 localPosition,
		Quaternion localRotation
		) {

		// Only one added child is tracked per parent; adding again replaces the previous one.
		RemoveChildGO(go);
		
		// add the child to the parent
		GameObject childGameObj = Instantiate(Resources.Load(childPrefabPath)) as GameObject;
		
		childGameObj.transform.parent = go.transform;
		childGameObj.transform.localPosition = localPosition;
		childGameObj.transform.localRotation = localRotation;
		
		// keep track of it in a hash with the key being the game object that it's child of
		allAddChildGOs.Add(go, childGameObj);
		
		return childGameObj;
	}
	
	public void RemoveChildGO(GameObject go) {
		// must take "go", the parent game object as the argument
		// this doesn't remove just any child attached to a game object
		if (allAddChildGOs.Contains(go)) {
			GameObject addedChildGO = allAddChildGOs[go] as GameObject;
			// The tracked child may already have been destroyed elsewhere.
			if (addedChildGO != null) Destroy(addedChildGO);
			allAddChildGOs.Remove(go);
		}
	}
}
