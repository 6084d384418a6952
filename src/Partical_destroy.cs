using UnityEngine;

/// <summary>
/// Partical destroy.
/// </summary>
public class Partical_destroy : MonoBehaviour
{
	/// <summary>
	/// Gets or sets the ob.
	/// </summary>
	/// <value>The ob.</value>
	public GameObject _ob;

	/// <summary>
	/// Gets or sets the time of the delay.
	/// </summary>
	/// <value>The time of the delay.</value>
	public float _delayTime = 1.5f;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start ()
	{		
		// Destroys _ob after _delayTime seconds, 1.5 by default, counted from Start.
		Destroy (_ob, _delayTime);
	}
}
