/*
 * Empty MonoBehaviour. Attaching it adds no behaviour.
 */
using UnityEngine;

public class Prop30_halo : MonoBehaviour
{
}
