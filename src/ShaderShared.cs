/*
 * MonoBehaviour holding a serialized shader list; Start and Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShaderShared : MonoBehaviour
{

	public List<Shader> shaders = new List<Shader>();

    void Start ()
    {
	
	}
	
	void Update () {
	
	}
}
