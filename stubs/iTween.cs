// Stand-in for iTween: MoveTo puts the object at x, y, z at once (local when "islocal").
using System;
using System.Collections;
using UnityEngine;

public class iTween {
	public static Hashtable Hash(params object[] args) {
		Hashtable hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) {
			hash[args[i]] = args[i + 1];
		}
		return hash;
	}

	public static void MoveTo(GameObject target, Hashtable args) {
		Vector3 to = new Vector3(Convert.ToSingle(args["x"]), Convert.ToSingle(args["y"]), Convert.ToSingle(args["z"]));
		if (true.Equals(args["islocal"])) {
			target.transform.localPosition = to;
		} else {
			target.transform.position = to;
		}
	}
}
