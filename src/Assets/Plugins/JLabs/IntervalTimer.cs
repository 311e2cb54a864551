/*
 * Raises IntervalReached each time its interval of frame time passes while running; call Update
 * once a frame.
 */
using UnityEngine;

namespace JLabs.Utilities {
	public class IntervalTimer {
		public event System.Action IntervalReached;
		private float _interval;
		private float _elapsed;
		private bool _running=true;

		public IntervalTimer(float seconds){
			_interval=seconds;
		}

		public void Pause(){
			_running=false;
		}

		public void Resume(){
			_running=true;
		}

		public void Update(){
			if(!_running){
				return;
			}
			_elapsed+=Time.deltaTime;
			if(_elapsed>=_interval){
				// Subtracting keeps the overshoot: with an interval of 1 and steps of 0.4, it
				// fires at 1.2 and counts on from 0.2.
				_elapsed-=_interval;
				IntervalReached?.Invoke();
			}
		}
	}
}
