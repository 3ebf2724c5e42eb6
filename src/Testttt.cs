/*
 * Every time this object is enabled, calls the PausaMenu's Resume after a half-second scaled-time
 * wait.
 */
using UnityEngine;
using System.Collections;

public class Testttt : MonoBehaviour 
{
	
    public GameObject go;
    public PausaMenu pm;

	void OnEnable()
	{
			
		StartCoroutine(ResumeLater());
    }

	IEnumerator ResumeLater ()
	{
        yield return new WaitForSeconds(0.5f);
        pm.Resume();
    }
}
