// Stand-in for the analytics service (P31RestKit.Analytics): each call is recorded in the log.
using System.Linq;
using UnityEngine;

namespace P31RestKit {

	public static class Analytics {
		public static class CharacterMetric {
			public static void CharacterEliminatedCharacterMetric(params object[] values) {
				Debug.Log("Analytics - CharacterMetric.CharacterEliminatedCharacterMetric(" + string.Join(", ", values.Select(v => v == null ? "null" : v.ToString())) + ")");
			}
		}
	}
}
