// Stand-in for iTween, an outside tweening library that no registry serves: Hash, EaseType and
// ScaleTo, which moves the target's localScale x and y over "time" seconds of game time.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { easeOutElastic }
	Vector3 from, to;
	float time, elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable table = new Hashtable();
		for (int i = 0; i < args.Length; i += 2)
			table[args[i]] = args[i + 1];
		return table;
	}

	// A new ScaleTo on the same object replaces the running one.
	public static void ScaleTo(GameObject target, Hashtable args) {
		iTween tween = target.GetComponent<iTween>() ?? target.AddComponent<iTween>();
		tween.from = target.transform.localScale;
		tween.to = new Vector3((float)args["x"], (float)args["y"], tween.from.z);
		tween.time = (float)args["time"];
		tween.elapsed = 0;
	}

	void Update() {
		elapsed += Time.deltaTime;
		double t = Math.Min(elapsed / time, 1);
		// easeOutElastic: overshoots, then settles on the target.
		float ease = t == 1 ? 1 : (float)(Math.Pow(2, -10 * t) * Math.Sin((t - 0.075) * 2 * Math.PI / 0.3) + 1);
		transform.localScale = from + (to - from) * ease;
		if (t == 1)
			Destroy(this);
	}
}
