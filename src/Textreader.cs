/*
 * Subclass of AudioManager that declares only an empty Start.
 */
using UnityEngine;

/*
 * 親クラスはAudioManager
 */
public class Textreader : AudioManager {

	void Start () {

	}
}
