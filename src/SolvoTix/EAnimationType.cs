namespace SolvoTix {
	/// <summary>
	/// How a menu appears or goes: after CAlpha-, CScale- and CMovingAnimationComponent.
	/// </summary>
	public enum EAnimationType {
		None,
		Fade,
		Scale,
		Move
	}
}
