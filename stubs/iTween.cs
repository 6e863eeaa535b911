// Small working replacement for the iTween tweening library: ScaleTo and RotateTo ease localScale
// or the y angle to their target over their time, then send onComplete to onCompleteTarget.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {

	public enum EaseType { easeOutSine }

	Hashtable args;
	Vector3 from;
	float elapsed;

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}

	public static void ScaleTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().Begin(args, target.transform.localScale);
	}

	public static void RotateTo(GameObject target, Hashtable args) {
		target.AddComponent<iTween>().Begin(args, target.transform.eulerAngles);
	}

	void Begin(Hashtable args, Vector3 from) {
		this.args = args;
		this.from = from;
	}

	void Update () {
		float time = Convert.ToSingle(args["time"]);
		elapsed += Time.deltaTime;
		float k = (float)Math.Sin(Math.Min(1, elapsed / time) * Math.PI / 2);
		if (args.ContainsKey("scale"))
			transform.localScale = from + ((Vector3)args["scale"] - from) * k;
		else
			transform.localRotation = Quaternion.Euler(from.x, from.y + (Convert.ToSingle(args["y"]) - from.y) * k, from.z);
		if (elapsed < time) return;
		enabled = false;
		if (args.ContainsKey("onComplete"))
			((GameObject)args["onCompleteTarget"]).SendMessage((string)args["onComplete"]);
	}
}
