// The start: plays the engine's part for the main menu and the first cut scene, through the stand-in's
// Engine, and prints what the scripts did.
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Engine.Reset();

// The main menu scene.
GameObject menu = new GameObject("TitleScreen");
TitleScreenScript title = menu.AddComponent<TitleScreenScript>();
menu.AddComponent<AudioSource>();
title.startButton = Make<Button>("StartButton").gameObject;
title.helpButton = Make<Button>("HelpButton").gameObject;
title.backButton = Make<Button>("BackButton").gameObject;
title.goButton = Make<Button>("GoButton").gameObject;
title.helpScreen = new GameObject("HelpScreen");
title.nameScreen = new GameObject("NameScreen");
title.diffScreen = new GameObject("DiffScreen");
title.nameInput = Make<TMP_InputField>("NameInput");
Engine.Frame(0.02f);

title.startButton.GetComponent<Button>().onClick.Invoke();
Engine.Frame(0.02f);
title.nameInput.text = args.Length > 0 ? args[0] : "";
title.goButton.GetComponent<Button>().onClick.Invoke();
Engine.Frame(0.02f);
if (title.nameScreen.activeSelf)
{
    System.Console.WriteLine("No name given; name screen still shown: " + title.nameScreen.activeSelf + ", scene: " + SceneManager.GetActiveScene().name);
    return 1;
}
for (int i = 0; i < 5000 && SceneManager.GetActiveScene().name != "AllCutScenes"; i++)
{
    Engine.Frame(0.02f);
}
System.Console.WriteLine("Saved name: " + PlayerPrefs.GetString("playerName") + "; scene: " + SceneManager.GetActiveScene().name);
Object.Destroy(menu);
Engine.Frame(0.02f);

// The first cut scene.
new GameObject("Player").AddComponent<Rigidbody>();
GameObject hud = new GameObject("HUD");
CutSceneScript cut = new GameObject("CutSceneManager").AddComponent<CutSceneScript>();
cut.emailCanvas = Make<Canvas>("EmailCanvas");
cut.emailText = Make<TextMeshProUGUI>("EmailText");
cut.suitText = Make<TextMeshProUGUI>("SuitText");
cut.kyleDisplay = new GameObject("Display");
cut.interactPrompt = Make<TextMeshProUGUI>("InteractPrompt");
Engine.Frame(0.02f);
System.Console.WriteLine("E-mail:\n" + cut.emailText.text + "\n");
Engine.Press(KeyCode.F);
Engine.Frame(0.02f);
System.Console.WriteLine("Suit text:\n" + cut.suitText.text + "\n");
Engine.Press(KeyCode.F);
Engine.Frame(0.02f);
System.Console.WriteLine("Stage " + cut.stage + ": HUD shown " + hud.activeSelf + ", e-mail shown " + cut.emailCanvas.enabled);
return 0;

static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
