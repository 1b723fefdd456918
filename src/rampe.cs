/*
 * Both Start and Update are empty, so attaching this component adds no behaviour.
 */
using System;
using UnityEngine;

[Serializable]
public class rampe : MonoBehaviour
{
	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}
}
