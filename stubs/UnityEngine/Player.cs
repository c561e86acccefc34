// Stand-in of the Unity engine: the text-mode player, the window and input devices of a real player.
using System.Globalization;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    /// <summary>
    /// Plays a scene: takes typed commands and prints what the screen shows after each.
    /// </summary>
    public class Player
    {
        /// <summary>
        /// Frames run after each command, so what it started settles on screen.
        /// </summary>
        private const int FRAMES_PER_COMMAND = 2;

        /// <summary>
        /// Starts a fresh engine with the named scene loaded and its first frames run.
        /// </summary>
        public Player(string pScene)
        {
            Engine.Reset();
            SceneManager.Load(pScene);
            RunFrames(FRAMES_PER_COMMAND);
        }

        /// <summary>
        /// True once the game has quit.
        /// </summary>
        public bool Closed
        {
            get { return Application._quitting; }
        }

        /// <summary>
        /// Plays the scene with commands read a line at a time, until quit or the end of input.
        /// </summary>
        public static void Run(string pScene, TextReader pInput)
        {
            Player player = new Player(pScene);
            Console.Write(player.Describe());
            string line;
            while (!player.Closed && (line = pInput.ReadLine()) != null)
            {
                if (player.Execute(line) && !player.Closed)
                {
                    Console.Write(player.Describe());
                }
            }
            if (!player.Closed)
            {
                Application.Quit();
            }
        }

        /// <summary>
        /// Runs one command, then frames; false for an unknown command or name, which changes
        /// nothing.
        /// </summary>
        public bool Execute(string pCommand)
        {
            string[] words = pCommand.Trim().Split(' ', 3);
            string name = words.Length > 1 ? words[1] : "";
            int frames = FRAMES_PER_COMMAND;
            switch (words[0])
            {
                case "click":
                    Button button = Find<Button>(name);
                    if (button == null)
                    {
                        Console.WriteLine("No active button " + name + ".");
                        return false;
                    }
                    Engine.Guard(button.onClick.Invoke);
                    break;
                case "key":
                    if (!Enum.TryParse(name, out KeyCode key) || key == KeyCode.None)
                    {
                        Console.WriteLine("Unknown key " + name + ".");
                        return false;
                    }
                    Input._keysDown.Add(key);
                    break;
                case "type":
                    InputField field = Find<InputField>(name);
                    if (field == null)
                    {
                        Console.WriteLine("No active input field " + name + ".");
                        return false;
                    }
                    field.text = words.Length > 2 ? words[2] : "";
                    break;
                case "down":
                case "move":
                case "up":
                    if (words.Length < 3 || !float.TryParse(words[1], CultureInfo.InvariantCulture, out float x) || !float.TryParse(words[2], CultureInfo.InvariantCulture, out float y))
                    {
                        Console.WriteLine("Give the pixel as X Y.");
                        return false;
                    }
                    Input.mousePosition = new Vector3(x, y, 0);
                    Input._mouseDown = words[0] == "down";
                    Input._mouseUp = words[0] == "up";
                    break;
                case "wait":
                    if (!float.TryParse(name, CultureInfo.InvariantCulture, out float seconds) || seconds < 0)
                    {
                        Console.WriteLine("Give the seconds to wait.");
                        return false;
                    }
                    frames = (int)Math.Round(seconds / Time.STEP);
                    break;
                case "quit":
                    Application.Quit();
                    return true;
                default:
                    Console.WriteLine("Unknown command " + words[0] + ".");
                    return false;
            }
            RunFrames(frames);
            return true;
        }

        /// <summary>
        /// What the screen shows: texts, buttons, input fields, images and world objects.
        /// </summary>
        public string Describe()
        {
            StringBuilder screen = new StringBuilder("--- screen ---\n");
            GameObject selected = EventSystem.current == null ? null : EventSystem.current.currentSelectedGameObject;
            foreach (GameObject gameObject in Engine.Objects.Where(g => g.activeInHierarchy))
            {
                foreach (Component component in gameObject._components)
                {
                    string line = component switch
                    {
                        Text text => "text " + gameObject.name + ": " + text.text,
                        Button => "button " + gameObject.name + (gameObject == selected ? " (selected)" : ""),
                        InputField field => "input " + gameObject.name + ": " + field.text,
                        Image image when image.enabled => "image " + gameObject.name + ": " + (image.sprite == null ? "none" : image.sprite.name),
                        BoxCollider2D => "shape " + gameObject.name + ": " + Sprites(gameObject) + " " + Pixel(gameObject.transform.position),
                        MeshRenderer => "object " + gameObject.name + ": position " + gameObject.transform.position + " rotation " + gameObject.transform.eulerAngles + " scale " + gameObject.transform.localScale,
                        _ => null
                    };
                    if (line != null)
                    {
                        screen.AppendLine(line);
                    }
                }
            }
            return screen.ToString();
        }

        private static string Sprites(GameObject pObject)
        {
            IEnumerable<SpriteRenderer> renderers = Engine.Tree(pObject).Select(g => g.GetComponent<SpriteRenderer>()).Where(r => r != null && r.sprite != null);
            return string.Join(" ", renderers.Select(r => r.sprite.name));
        }

        private static string Pixel(Vector3 pWorld)
        {
            Camera camera = Camera.main;
            Vector3 pixel = camera == null ? pWorld : camera.WorldToScreenPoint(pWorld);
            return "(" + Math.Round(pixel.x) + ", " + Math.Round(pixel.y) + ")";
        }

        private static T Find<T>(string pName) where T : Behaviour
        {
            return Engine.Objects.Where(g => g.name == pName && g.activeInHierarchy).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null && c.enabled);
        }

        private void RunFrames(int pCount)
        {
            for (int i = 0; i < pCount && !Closed; i++)
            {
                Engine.RunFrame();
            }
        }
    }
}
