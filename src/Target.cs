using UnityEngine;

public class Target : MonoBehaviour
{		
	// Use this for initialization
	void Start ()
	{
	}
}
