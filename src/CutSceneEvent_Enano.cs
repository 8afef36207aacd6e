/*
 * Scripts the intro cutscene on the enano NPC's cutscene clip. It times subtitles, camera cuts,
 * camera shakes, a particle burst, another object's animation, a fade out, placing the player, a
 * fade in and the end of the scene. Each call registers one action at a clip time. Timing, not the
 * order of calls, decides what plays first: the particle at 16.4 s fires before the shake at 16.42
 * s, though it is registered later.
 */
using UnityEngine;

public class CutSceneEvent_Enano : CutSceneEvent {
	
	protected	void Start () {
		// The managers must be fetched before any CUT_ call uses them.
		base.Start();

		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 3.5f, 
			"You've come, Yeah!", "", "", ""
		);

		// Repeating line one and adding line two makes the subtitle build up over two steps.
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 5.5f, 
			"You've come, Yeah!", "", "Ha, ha, ha", ""
		);

		CUT_CAMERAPOS(
			"enano", "cutscene", 6f, "intro",		"cam1-1");
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 7f,
			"They have disappeared here!", "", "", ""
		);

		CUT_CAMERATURB(
			"enano","cutscene", 7.4f, 1f, 0.12f, 0.4f,  AnimationPlay.ActionDirection.RIGHT);

		CUT_CAMERAPOS(
			"enano", "cutscene", 7.5f,"intro", "cam1-2");

		CUT_CAMERATURB(
			"enano", "cutscene", 9.21f,	1f, 0.12f, 0.4f,AnimationPlay.ActionDirection.RIGHT);

		CUT_CAMERAPOS(
			"enano", "cutscene", 10f,	"intro",	"cam1-3");
		
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 10.5f,
			"They do not know the magnitude of its error", "", "", ""	);
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 12f,
			"they do not know the magnitude of its error", "", "ha, ha ...", ""	);
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 12.5f,
			"Remember..", "", "", ""	);
		
		CUT_CAMERATURB(
			"enano","cutscene", 13f, 3f, 0.9f, 0.4f, AnimationPlay.ActionDirection.RIGHT);
		
		CUT_CAMERAPOS(
			"enano", "cutscene",13.5f, "intro", "cam2");
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 13.95f,
			"Remember..", "", "ahh!", ""	);
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 15.5f,
			"Remember..", "", "ahh! Ahhhhh!", ""	);
	
		CUT_CAMERAPOS(
			"enano", "cutscene", 16f, "intro", "cam3");
	
		CUT_CAMERATURB(
			"enano","cutscene", 16.42f, 1f, 0.7f, 0.1f,AnimationPlay.ActionDirection.LEFT);
		
		CUT_PARTICLE(
			"enano", "cutscene", 16.4f, "intro", "enanoDush", "enanoDush", 1.5f, 0);
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 17.2f,
			"Damn it...", "", "", ""	);
		CUT_CAMERAPOS(
			"enano", "cutscene", 18.65f, "intro", "cam4");
	
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 19.5f,
			"for all the...", "", "", ""	);
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 21f,
			"for all the...", "", "Here's another dungeon!!!", ""	);
		
		CUT_GOPLAY(
			"enano", "cutscene", 23f, "dragon_lombriz", "Take 001");
		
		CUT_CAMERAPOS(
			"enano", "cutscene", 24.4f, "intro", "cam5");
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 24.5f,
			"See you later", "", "", ""	);

		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 26f,
			"See you later", "", "Ha, ha", ""	);
				
		CUT_CAMERAFADEOUT(
			"enano", "cutscene", 27f, 2f		);
		
		CUT_NPCANIM_SUBTITLE(
			"enano", "cutscene", 28.5f,
			"", "", "", ""	);
		
		CUT_PLAYERPOS(
			"enano", "cutscene",29f, "intro", "player");

		CUT_CAMERAPOS(
			"enano", "cutscene",29.1f, "intro", "cam0");
		
		CUT_CAMERAFADEIN(
			"enano", "cutscene",29.2f, 2f);
		

		// The end action closes the intro scene, 30.3 s into the clip.
		CUT_CUTSCENE_END(
			"enano", "cutscene", 30.3f, "intro");
    }
}
