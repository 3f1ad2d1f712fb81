/*
 * Swaps the renderer's material on a fixed timeline as time accumulates in Update, then destroys
 * the whole game object once 0.6 seconds have passed.
 */
using UnityEngine;

[System.Serializable]
public class LightningBolt : MonoBehaviour
{
public Material lightningBolt1;
public Material lightningBolt2;
public Material lightningBolt3;

private float timer;

// Use this for initialization
public virtual void  Start (){

}

public virtual void  Update (){

timer = timer + Time.deltaTime ;

// The checks are independent, so the last threshold reached wins each frame, giving the material
// order 2, 3, 2, 1.
if (timer >= 0.12)
	{

		GetComponent<Renderer>().material = lightningBolt2;

	}
	
if (timer >= 0.24)
	{

		GetComponent<Renderer>().material = lightningBolt3;

	}


if (timer >= 0.36)
	{

		GetComponent<Renderer>().material = lightningBolt2;

	}
	
if (timer >= 0.48)
	{

		GetComponent<Renderer>().material = lightningBolt1;

	}
	
if (timer >= 0.6)
	{

		Destroy(gameObject);

	}

}
public virtual void  Main (){

}
}
