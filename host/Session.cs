// The Unity player's part: builds each scene's root objects, loads the first scene, runs frames
// and turns typed lines (the player's screen and fingers) into taps, typing and screen dumps.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using SELSAVIO.Net;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public class Session : IDisposable
    {
        public const string FirstScene = "Loading";
        // Frames run after each command, so that what it started can show.
        const int FramesBetweenCommands = 3;

        public bool Running { get; private set; }
        public GameServer Server { get; private set; }

        // The port the settings file names for the game server.
        public static int SettingsPort { get { return new Uri(NetAPI.GAME_SERVER).Port; } }

        // The game server's stand-in listens on port (0: a free one) with its replies (the shipped
        // ones unless a folder is given), and the game connects to it.
        public Session(int port = 0, string replyFolder = null)
        {
            Engine.Reset();
            Server = new GameServer(port, replyFolder);
            Environment.SetEnvironmentVariable(NetAPI.PORT_VARIABLE, Server.Port.ToString());
            RegisterScenes();
            SceneManager.LoadScene(FirstScene);
            Engine.RunFrames(FramesBetweenCommands);
            Running = true;
        }

        public void Dispose()
        {
            GKNet.Instance.CloseAll();
            Server.Dispose();
        }

        // The scenes of the build, each by the builder of its root objects (scenes are not written).
        void RegisterScenes()
        {
            Engine.RegisterScene(FirstScene, BuildLoading);
            Engine.RegisterScene(StartUp.MAIN_SCENE, BuildMain);
        }

        // "Main": MainGame with its parts and the quest hint (QuestTutorialMonitor), and under its
        // city a building slot for each slot id that TaskProxy's slot map names (0-15 within the
        // walls, 100-114 outside), named by its id and standing at its own place.
        static void BuildMain()
        {
            // NGUI's camera, which the map asks before it takes a finger (HexLayer.Hit).
            new GameObject("UICamera").AddComponent<Camera>().gameObject.AddComponent<UICamera>();
            MainGame main = new GameObject("MainGame").AddComponent<MainGame>();
            GameObject monitor = new GameObject("questTutorialMonitor");
            monitor.transform.parent = main.transform;
            monitor.AddComponent<QuestTutorialMonitor>();
            foreach (int id in Enumerable.Range(0, 16).Concat(Enumerable.Range(100, 15)))
            {
                GameObject slot = new GameObject(id.ToString());
                slot.transform.parent = main.city.transform;
                slot.transform.localPosition = new Vector3(id % 100 * 4f, id < 100 ? 0f : -8f, 0f);
                slot.AddComponent<Slot>();
            }
            BuildDragon(main.city);
        }

        // The city's dragon point: the egg (DragonBuilding), the gift chest (DragonChest) and the
        // grown dragon (the point's DragonPoint), each tapped on its own object: "egg", "chest",
        // "dragon".
        static void BuildDragon(City city)
        {
            GameObject point = city.dragonPoint;
            point.transform.localPosition = new Vector3(-12f, 4f, 0f);
            point.AddComponent<TweenScale>();
            GameObject dragon = point.AddComponent<DragonPoint>().dragonSlot;
            dragon.name = "dragon";
            dragon.AddComponent<BoxCollider>();
            DragonBuilding building = new GameObject("dragonBuilding").AddComponent<DragonBuilding>();
            building.transform.parent = city.transform;
            building.transform.localPosition = point.transform.localPosition;
            building.mesh.name = "egg";
            building.mesh.gameObject.AddComponent<BoxCollider>();
            building.mesh.gameObject.AddComponent<TweenAlpha>();
            EventDelegate.Add(building.mesh.gameObject.AddComponent<UIButton>().onClick, building.onClick);
            EventDelegate.Add(dragon.AddComponent<UIButton>().onClick, building.onClick);
            DragonChest chest = new GameObject("dragonChest").AddComponent<DragonChest>();
            chest.transform.parent = city.transform;
            chest.transform.localPosition = point.transform.localPosition + new Vector3(2f, 0f, 0f);
            chest.mesh.name = "chest";
            EventDelegate.Add(chest.mesh.gameObject.AddComponent<UIButton>().onClick, chest.onClick);
        }

        // "Loading": the StartUp object with its DevLogin, loading alert and loading bar, whose
        // buttons call what the scene wires them to, and the loading screen's background.
        static void BuildLoading()
        {
            StartUp startUp = new GameObject("StartUp").AddComponent<StartUp>();
            new GameObject("loadingBG").AddComponent<LoadingBG>().transform.parent = startUp.transform;
            DevLogin login = startUp.devLogin;
            GameObject button = new GameObject("btnLogin");
            button.transform.parent = login.transform;
            EventDelegate.Add(button.AddComponent<UIButton>().onClick, login.DebugLogin);
            Alert alert = startUp.alert;
            EventDelegate.Add(alert.btnOk.onClick, alert.OnOK);
            EventDelegate.Add(alert.btnCanel.onClick, alert.OnCancel);
        }

        // Runs one typed line and returns what it prints.
        public string Execute(string line)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return "";
            string output;
            switch (words[0])
            {
                case "tap":
                    output = words.Length < 2 ? "usage: tap NAME\n" : Tap(string.Join(" ", words.Skip(1)));
                    break;
                case "type":
                    output = words.Length < 3 ? "usage: type NAME TEXT\n" : Type(words[1], words[2]);
                    break;
                case "screen":
                    return Screen();
                case "wait":
                    float seconds;
                    if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                        return "usage: wait SECONDS\n";
                    Engine.RunFor(seconds);
                    return "";
                case "quit":
                    Running = false;
                    return "";
                default:
                    return "unknown command: " + words[0] + " (tap NAME, type NAME TEXT, screen, wait SECONDS, quit)\n";
            }
            Engine.RunFrames(FramesBetweenCommands);
            return output;
        }

        // The click NGUI's camera sends to the object under the finger; on a world object (a map
        // cell), the finger put down where its camera shows it, for the gesture that reads it.
        string Tap(string name)
        {
            GameObject go = Find(name);
            if (go == null) return "no active object named " + name + "\n";
            Camera camera = WorldCamera(go);
            if (camera != null)
            {
                Input.Press(camera.WorldToScreenPoint(go.transform.position));
                Engine.RunFrames(2);
                return "";
            }
            UICamera.Notify(go, "OnClick", null);
            Engine.Step();
            return "";
        }

        // A popup list's item of that text (or else of that data) chosen as a finger does; an
        // input field's text typed and submitted.
        string Type(string name, string text)
        {
            GameObject go = Find(name);
            UIPopupList list = go != null ? go.GetComponent<UIPopupList>() : null;
            if (list != null)
            {
                int i = list.items.IndexOf(text);
                if (i < 0) i = list.itemData.FindIndex(data => data != null && data.ToString() == text);
                if (i < 0) return "no item " + text + " in " + name + "\n";
                list.value = list.items[i];
                return "";
            }
            UIInput input = go != null ? go.GetComponent<UIInput>() : null;
            if (input == null) return "no active input field or popup list named " + name + "\n";
            input.value = text;
            input.Submit();
            return "";
        }

        // The active objects in hierarchy order, indented, with what a player would read on them.
        string Screen()
        {
            StringBuilder sb = new StringBuilder("scene " + Engine.ActiveSceneName + "\n");
            foreach (GameObject root in Roots()) Print(root.transform, 0, sb);
            return sb.ToString();
        }

        static void Print(Transform t, int depth, StringBuilder sb)
        {
            if (!t.gameObject.activeSelf) return;
            sb.Append(' ', depth * 2).Append(t.name);
            UILabel label = t.GetComponent<UILabel>();
            if (label != null) sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
            UISprite sprite = t.GetComponent<UISprite>();
            if (sprite != null) sb.Append(" [sprite ").Append(sprite.spriteName).Append(']');
            UITexture texture = t.GetComponent<UITexture>();
            if (texture != null) sb.Append(" [texture ").Append(texture.mainTexture != null ? texture.mainTexture.name : "none").Append(']');
            UIButton button = t.GetComponent<UIButton>();
            if (button != null) sb.Append(button.isEnabled ? " [button]" : " [button disabled]");
            UIProgressBar bar = t.GetComponent<UIProgressBar>();
            if (bar != null) sb.Append(" [slider ").Append(bar.value.ToString("0.##", CultureInfo.InvariantCulture)).Append(']');
            sb.Append('\n');
            for (int i = 0; i < t.childCount; i++) Print(t.GetChild(i), depth + 1, sb);
        }

        // A world object carries a collider and no widget; its camera is the nearest one beside it
        // or beside one of its parents.
        static Camera WorldCamera(GameObject go)
        {
            if (go.GetComponent<Collider>() == null || go.GetComponent<UIWidget>() != null || go.GetComponent<UIButton>() != null) return null;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                for (int i = 0; i < t.childCount; i++)
                {
                    Camera c = t.GetChild(i).GetComponent<Camera>();
                    if (c != null && c.enabled && c.gameObject.activeInHierarchy) return c;
                }
            return null;
        }

        static IEnumerable<GameObject> Roots()
        {
            return Engine.AllGameObjects.Where(go => go != null && go.transform.parent == null);
        }

        // The active object of that name that a finger reaches: the one drawn on top, the first
        // in hierarchy order of those drawn highest (see Order); NAME#N is the Nth in hierarchy order.
        static GameObject Find(string name)
        {
            List<GameObject> found = new List<GameObject>();
            int hash = name.LastIndexOf('#'), n = 0;
            if (hash > 0 && int.TryParse(name.Substring(hash + 1), out n)) name = name.Substring(0, hash);
            foreach (GameObject root in Roots()) Find(root.transform, name, found);
            if (n != 0) return n > 0 && n <= found.Count ? found[n - 1] : null;
            GameObject top = null;
            foreach (GameObject go in found)
                if (top == null || Order(go) > Order(top)) top = go;
            return top;
        }

        // How high NGUI draws the object: its raycast depth (the depth of its widget's panel by a
        // thousand, plus its widget's), then the frame's window holding it (a window opened later
        // over those before it; outside the windows, beneath them).
        static long Order(GameObject go)
        {
            UIPanel panel = go.GetComponentInParent<UIPanel>();
            UIWidget widget = go.GetComponent<UIWidget>();
            GKWindow window = go.GetComponentInParent<GKWindow>();
            return ((panel != null ? panel.depth * 1000L : 0) + (widget != null ? widget.depth : 0)) * 1000 + (window != null ? window.transform.GetSiblingIndex() : -1);
        }

        static void Find(Transform t, string name, List<GameObject> found)
        {
            if (!t.gameObject.activeSelf) return;
            if (t.name == name) found.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++) Find(t.GetChild(i), name, found);
        }
    }
}
