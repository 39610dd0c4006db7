// Part of player/Scenes.cs: panel tabs, player panel, options, statistics, rate us, debug, reset, dialogues,
// the intro, the story popups and the tutorials.
using CinemaDirector;
using UnityEngine;

public static partial class Scenes
{
	static void Meta()
	{
		foreach (GenericSignal.TYPE type in new[] { GenericSignal.TYPE.PANEL_MINIONS, GenericSignal.TYPE.PANEL_PLAYER, GenericSignal.TYPE.PANEL_PERKS })
		{
			GenericSignal signal = Add<GenericSignal>("Signal_" + type);
			signal.MyType = type;
			signal.gameObject.AddComponent<MeshRenderer>();
		}
		UI_StoryPopups story = Add<UI_StoryPopups>("StoryPopups");
		story.Container = Obj("Container", story.transform);
		story.StoryByLevel = new GameObject[] { Obj("Story_Level1", story.Container.transform) };
		Text("txtStory", story.StoryByLevel[0].transform, "Once upon a time, a young master of clickers started tapping...");
		story.btn_CloseStory = Add<tk2dUIItem>("btn_CloseStory", story.Container.transform);
		Add<UI_MastersDone_Popup>("MastersDone_Popup");
		Add<Dialogues_Player>("Dialogues_Player");
		Add<UI_ModalRateUs>("ModalRateUs");
		CutManager_Initial intro = Add<CutManager_Initial>("CutManager_Initial");
		intro.All_Cinematic_Container = Obj("All_Cinematic_Container", intro.transform);
		intro.cont_tap = Obj("cont_tap", intro.All_Cinematic_Container.transform);
		intro.collNextStep = Button("btn_IntroNext", intro.All_Cinematic_Container.transform, intro, "OnClick").gameObject.AddComponent<BoxCollider>();
		intro.cut_Initial = Add<Cutscene>("cut_Initial", intro.transform);
		// the timeline pauses at the end of each of its four parts
		for (int i = 1; i <= 4; i++)
		{
			SendMessageGameObject end = Add<SendMessageGameObject>("OnFinish_Step" + i, intro.cut_Initial.transform);
			end.Firetime = 2f * i;
			end.Actor = intro.gameObject;
			end.MethodName = "OnFinish_Step" + i;
			Text("txtIntro" + i, intro.All_Cinematic_Container.transform, "");
		}
		Tutorials();
	}

	static void Tutorials()
	{
		TutorialManager tutorial = Add<TutorialManager>("TutorialManager");
		tutorial.Container = Obj("Container", tutorial.transform);
		tutorial.txtDialog = Text("txtDialog", tutorial.Container.transform);
		tutorial.CollOnTap = Button("btn_TutorialContinue", tutorial.Container.transform, tutorial, "OnTapContinue").gameObject.AddComponent<BoxCollider>();
		tutorial.ArrowsSignal = Obj("ArrowsSignal", tutorial.Container.transform);
		tutorial.sfxMasterVoices = new[] { new AudioClip { name = "MasterVoice" } };
		foreach (string id in new[] { "1", "2", "3", "VIDEOTUBER" }) Add<FXHelpHand>("HelpHand" + id).ID_TUTORIAL = id;
	}
}
