using UnityEngine;

/// <summary>
/// A soldier's health. Full health is 100; the enemies take anything lower as injured.
/// </summary>
public class Status : MonoBehaviour
{
	public int hp = 100;
}
