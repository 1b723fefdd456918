// Stand-in for the Spine runtime (Spine, Spine.Unity): skeleton and animation state only, nothing is animated or drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Spine
{
	public class Animation
	{
		public string Name;
	}

	public class TrackEntry
	{
		public int TrackIndex;
		public Animation Animation;
		public bool Loop;
	}

	public class Skeleton
	{
		public float A = 1f;
	}

	public class AnimationState
	{
		readonly Dictionary<int, TrackEntry> tracks = new Dictionary<int, TrackEntry>();

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			TrackEntry entry = new TrackEntry { TrackIndex = trackIndex, Animation = new Animation { Name = animationName }, Loop = loop };
			tracks[trackIndex] = entry;
			return entry;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			TrackEntry entry;
			tracks.TryGetValue(trackIndex, out entry);
			return entry;
		}

		public void ClearTrack(int trackIndex)
		{
			tracks.Remove(trackIndex);
		}
	}
}

namespace Spine.Unity
{
	public class SkeletonRenderer : MonoBehaviour
	{
		Spine.Skeleton skeleton_;

		public Spine.Skeleton skeleton
		{
			get { if (skeleton_ == null) skeleton_ = new Spine.Skeleton(); return skeleton_; }
			set { skeleton_ = value; }
		}

		// Each instance (a copy too) builds its own skeleton and state.
		protected virtual void Awake()
		{
			skeleton_ = new Spine.Skeleton();
		}
	}

	public class SkeletonAnimation : SkeletonRenderer
	{
		public string _animationName;
		public bool loop;
		public float timeScale = 1f;
		Spine.AnimationState state_;

		public Spine.AnimationState state
		{
			get { if (state_ == null) state_ = new Spine.AnimationState(); return state_; }
		}

		// A new instance (a copy too) starts its own state, playing the kept name on track 0.
		protected override void Awake()
		{
			base.Awake();
			state_ = null;
			AnimationName = _animationName;
		}

		// Setting a name plays it on track 0 (with `loop`); an empty name clears track 0.
		public string AnimationName
		{
			get { return _animationName; }
			set
			{
				_animationName = value;
				if (string.IsNullOrEmpty(value))
					state.ClearTrack(0);
				else
					state.SetAnimation(0, value, loop);
			}
		}
	}
}
