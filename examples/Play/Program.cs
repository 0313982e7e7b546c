// Does Unity's part: builds the game's scenes in code, feeds typed commands as input and prints what each frame drew.
using System;
using System.Linq;
using UnityEngine;

public class Program
{
    public static void Main()
    {
        // Scenes must be registered before Load, which looks the index up; build index 0 is the
        // menu.
        RegisterScenes();
        Application.Load(0);
        // One frame runs Start and OnGUI, so GUI.lines holds the menu's text before the first
        // print.
        Application.RunFrame();
        Print();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Splitting at the first space only keeps the rest whole, so "type high score" gives
            // the text "high score".
            string[] words = line.Trim().Split(' ', 2);
            string verb = words[0], arg = words.Length > 1 ? words[1] : "";
            Action input = verb switch
            {
                "left" => () => Input.horizontal = -1,
                "right" => () => Input.horizontal = 1,
                "wait" => () => { },
                "space" => () => Input.keyDown = "space",
                "click" => () => GUI.clicked = arg,
                "type" => () => GUI.typed = arg,
                _ => null
            };
            // left, right and wait take a number of frames; click and type take a text; space takes nothing.
            int frames = 1;
            // A frame count must parse and be 0 or more, so "left 5" is taken but "left -1" or
            // "left x" is not; otherwise the text must be empty exactly when the verb is space,
            // which rejects "space x" and a bare "click".
            if (input == null || (verb is "left" or "right" or "wait" ? !int.TryParse(arg, out frames) || frames < 0 : (verb == "space") != (arg == "")))
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            // The input is set again before each frame because RunFrame clears it at its end; a
            // count of 0 runs none of these frames.
            for (int i = 0; i < frames; i++)
            {
                input();
                Application.RunFrame();
            }
            // A scene asked for with LoadLevel is built only at the end of a frame, after OnGUI,
            // so this frame without input makes the print show the scene now running.
            Application.RunFrame();
            Print();
        }
    }

    // The build indices MenuScript names: 0 menu, 1 Level 1, 2 game over, 3 Level 2, 4 Level 3.
    public static void RegisterScenes()
    {
        Application.scenes[0] = () => new GameObject("Menu").AddComponent<MenuScript>().skin = new GUISkin("Skin");
        Application.scenes[1] = () => Level(3, "Level 1");
        Application.scenes[2] = () => new GameObject("Game Over").AddComponent<GameOverScript>();
        Application.scenes[3] = () => Level(2, "Level 2");
        Application.scenes[4] = () => Level(1, "Level 3");
    }

    static void Level(int interval, string levelname)
    {
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        // Centred on (8, 8) with half-height 10 on an 800 by 600 screen, the view spans x from
        // -5.33 to 21.33 and y from -2 to 18.
        camera.transform.position = new Vector3(8, 8, -10);
        camera.orthographicSize = 10;

        Rigidbody bullet = Prefab("Bullet");
        bullet.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        bullet.useGravity = false;
        BulletScript bulletScript = bullet.gameObject.AddComponent<BulletScript>();
        bulletScript.speed = 20;
        Materials(bulletScript);

        Rigidbody ball = Prefab("Ball");
        ball.gameObject.tag = "Sphere";
        Materials(ball.gameObject.AddComponent<SphereScript>());

        GameObject player = new GameObject("Player");
        player.transform.position = new Vector3(0, 0, -2.694192f);
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        playerScript.speed = 10;
        playerScript.Bullet = bullet;
        player.AddComponent<Collider>();
        player.AddComponent<Renderer>();

        GameObject generator = new GameObject("Generator");
        SphereGenerator sphereGenerator = generator.AddComponent<SphereGenerator>();
        sphereGenerator.Sphere = ball;
        sphereGenerator.Interval = interval;
        sphereGenerator.levelname = levelname;
        sphereGenerator.skin = new GUISkin("Skin");
        generator.AddComponent<ScoreScript>();
    }

    // A prefab stays outside the scene: a Rigidbody, a Collider and a Renderer, given by its Rigidbody.
    static Rigidbody Prefab(string name)
    {
        GameObject prefab = new GameObject(name);
        // The GameObject constructor adds every new object to the scene; removing it keeps the
        // prefab out of frames, drawing and collisions until Instantiate copies it.
        Application.objects.Remove(prefab);
        prefab.AddComponent<Collider>();
        prefab.AddComponent<Renderer>();
        return prefab.AddComponent<Rigidbody>();
    }

    static void Materials(MonoBehaviour script)
    {
        for (int i = 1; i <= 4; i++)
        {
            // Each script must have public fields Material1 to Material4; otherwise GetField gives
            // null and the call throws.
            script.GetType().GetField("Material" + i).SetValue(script, new Material("Material" + i));
        }
    }

    static void Print()
    {
        foreach (string line in GUI.lines)
        {
            Console.WriteLine(line);
        }
        // Prefabs are not listed, being outside objects; a player line reads "Player 0.00 0.00 1
        // -", the dash meaning no material.
        foreach (GameObject gameObject in Application.objects.Where(gameObject => gameObject.renderer != null))
        {
            Vector3 position = gameObject.transform.position;
            Material material = gameObject.renderer.material;
            Console.WriteLine(FormattableString.Invariant($"{gameObject.name} {position.x:F2} {position.y:F2} {gameObject.transform.localScale.x} {(material == null ? "-" : material.name)}"));
        }
    }
}
