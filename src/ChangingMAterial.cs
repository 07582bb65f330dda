/*
 * Flips a renderer between two materials on the sign of a sine wave.
 */
using System;
using UnityEngine;

public class ChangingMAterial : MonoBehaviour
{
	private void Start()
	{
		// An integer 4–7 times 25 gives a starting phase of 100–175. At modulationMul 3, one full
		// cycle takes about 2.1 s.
		this.timeCounter = UnityEngine.Random.Range(4, 8) * 25f;
	}

	private void Update()
	{
		this.timeCounter += Time.deltaTime * this.modulationMul;
		if (Mathf.Sin(this.timeCounter) > 0f)
		{
			if (this.targetObj)
			{
				this.targetObj.material = this.mat1;
				return;
			}
		}
		else if (this.targetObj)
		{
			this.targetObj.material = this.mat2;
		}
	}

	public MeshRenderer targetObj;

	public Material mat1;

	public Material mat2;

	private float timeCounter;

	public float modulationMul = 3f;
}
