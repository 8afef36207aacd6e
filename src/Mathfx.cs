/*
 * Curvas de interpolación. Bounce: botes que se apagan, 0 en t=0 y en t=1 (temblor de cámara).
 */
using System;
using UnityEngine;

namespace IxtaRen {
	public class Mathfx {
		public static float Bounce(float t) {
			return Mathf.Abs((float)(Math.Sin(2 * Math.PI * (t + 1f) * (t + 1f)) * (1f - t)));
		}
	}
}
