using UnityEngine;

namespace Spine.Unity {
	public delegate void MeshGeneratorDelegate (MeshGeneratorBuffers buffers);
	/// <summary>
	/// A struct, so each handler gets a copy; reassigning a field doesn't reach the caller, but
	/// writes into the arrays do.
	/// </summary>
	public struct MeshGeneratorBuffers {
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}
	/// <summary>Base interface for both SkeletonAnimation and SkeletonGraphic, or any custom skeleton updater than wants to use the same events as the two.</summary>
	public interface ISkeletonAnimation {
		event UpdateBonesDelegate UpdateLocal, UpdateWorld, UpdateComplete;

		Skeleton Skeleton { get; }
	}

	public interface ISkeletonComponent {
		/// <summary>
		/// Same signature as IHasSkeletonDataAsset, so one property can serve both interfaces.
		/// </summary>
		SkeletonDataAsset SkeletonDataAsset { get; }
		Skeleton Skeleton { get; }
	}

    public interface IAnimationStateComponent {
        AnimationState AnimationState { get; }
    }

	public interface IHasSkeletonDataAsset {
		SkeletonDataAsset SkeletonDataAsset { get; }
	}
}
