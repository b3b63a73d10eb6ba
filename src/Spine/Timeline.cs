/*
 * Timelines apply changes to a skeleton between lastTime and time, blended by alpha.
 */
using Debug = UnityEngine.Debug;

namespace Spine {
	public interface Timeline {
		void Apply (Skeleton skeleton, float lastTime, float time, ExposedList<Event> events, float alpha);
	}
}
