/*
 * An effect with no behavior beyond EffectsBase; Awake only runs the base component lookup.
 */
using UnityEngine;

public class Eff_ziPaoBoom : EffectsBase {
	private SpriteRenderer _sprite;
	private Animator _ani;
        
    public override void Awake()
	{
		base.Awake();
	}
}
