using UnityEngine;

/// <summary>
/// Base for sprite effects. It caches the SpriteRenderer and Animator in Awake.
/// </summary>
public class EffectsBase : MonoBehaviour {
	private SpriteRenderer _sprite;
	private Animator _ani;

    public virtual void Awake()
    {
		_sprite = gameObject.GetComponent <SpriteRenderer> ();
		_ani = gameObject.GetComponent<Animator> ();
    }

	/// <summary>
	/// 设置 Sprite Color.
	/// </summary>
	/// <param name="color">Color.</param>
	public void SetColor(Color color)
	{
		_sprite.color = color;
	}

	/// <summary>
	/// 设置物体自身一定倍数的 Scale.
	/// </summary>
	/// <param name="scale">Scale.</param>
	public void SetScale (Vector3 scale)
	{
		transform.localScale = scale;
	}

	public void SetScale (float scale)
	{
		transform.localScale = new Vector3(scale,scale,scale);
	}

	/// <summary>
	/// 播毁自身.
	/// </summary>
	/// <param name="time">Time.</param>
	public void Event_DestroyMine (float time = 0)
	{
		// With time 0 the object is removed at the end of the current frame.
		Destroy (gameObject,time);
	}

	/// <summary>
	/// 播放动画.
	/// </summary>
	public void PlayAnimation ()
	{
		// The Animator needs a trigger named "Do".
		_ani.SetTrigger ("Do");
	}
}
