/*
 * Shows the scene renderer that matches the active character and, one second after Start,
 * initializes the player.
 */
using System.Collections;
using UnityEngine;

public class InitializerPlant : ExtendedBehaviour
{
    public GameObject	RendererIvy,
			RendererEvy;

    public override void Awake()
    {
	base.Awake();

	RendererEvy.SetActive(false);
	RendererIvy.SetActive(false);
    }

    public override void Start()
    {
	base.Start();

	// Ivy's renderer is the fallback for any character other than Evy.
	if (Player.Characters.Evy == Player.Character)	RendererEvy.SetActive(true);
	else						RendererIvy.SetActive(true);

	StartCoroutine(InitializePlayer());
    }
    
    private IEnumerator InitializePlayer()
    {
	// Player.Awake deactivates the player, so this delayed call is what brings it back.
	yield return new WaitForSeconds(1f);

	Player.Initialize();
    }
}
