/*
 * Turns each text line into player actions and frame steps. Execute splits the line into a command
 * word and the rest, checks the argument count and any number, and then does one of three things:
 * changes held input through Host.SetInput, changes a UI component and advances time with
 * Host.Step, or prints. Run turns seconds into whole frames, Active finds components on objects
 * active in the hierarchy in creation order, and Show prints one line per such object. A false
 * result, on quit or once Application.Quit has set Host.quit during a step, ends the reading loop.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The player's side of the host: one typed command runs frames and sets the mouse and keyboard,
/// clicks a button, moves a slider or shows what a player would see and hear.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Runs one command line; false once the game should end.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        // The count of 2 keeps everything after the command word together in rest, so type keeps
        // the spaces inside its text, while args splits rest again for the commands that take
        // words; a blank line leaves command empty and falls through to the usage message.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string command = words.FirstOrDefault() ?? string.Empty;
        string rest = words.Length > 1 ? words[1] : string.Empty;
        string[] args = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (command == "wait" && args.Length == 1 && TryNumber(args[0], out float seconds))
        {
            Run(seconds);
        }
        else if (command == "hold" && args.Length == 2 && (args[0] == "left" || args[0] == "right") && TryNumber(args[1], out seconds))
        {
            string button = args[0] == "left" ? "Fire1" : "Fire2";
            Host.SetInput(button, true);
            Run(seconds);
            Host.SetInput(button, false);
            // This extra frame after the release is the one in which GetButtonUp is true, since
            // Input.before still holds the button from the last held frame; hold left 0 runs no
            // held frame, so GetButtonDown is never seen.
            Host.Step();
        }
        else if (command == "enter" && args.Length == 0)
        {
            // Press and release each get their own frame, so Return is a key-down in the first and
            // an up in the second.
            Host.SetInput(KeyCode.Return.ToString(), true);
            Host.Step();
            Host.SetInput(KeyCode.Return.ToString(), false);
            Host.Step();
        }
        else if (command == "type")
        {
            // Only the first active field gets the text, and a bare type clears it; setting text
            // raises onValueChanged at once when the value differs, and no frame is stepped.
            InputField inputField = Active<InputField>().FirstOrDefault();
            if (inputField == null)
            {
                output.WriteLine("no input field is open");
            }
            else
            {
                inputField.text = rest;
            }
        }
        else if (command == "click" && rest.Length > 0)
        {
            // Names must match exactly and the first active match in creation order wins; an
            // unknown name steps no frame, while a button that isn't interactable still costs a
            // frame without running its listeners.
            Button button = Active<Button>().FirstOrDefault(each => each.gameObject.name == rest);
            if (button == null)
            {
                output.WriteLine("no active button named " + rest);
                return !Host.quit;
            }
            if (button.interactable)
            {
                button.onClick.Invoke();
            }
            Host.Step();
        }
        else if (command == "slide" && args.Length == 2 && TryNumber(args[1], out float value))
        {
            // The value is stored as given, without clamping to maxValue, and one frame is stepped
            // after it.
            Slider slider = Active<Slider>().FirstOrDefault(each => each.gameObject.name == args[0]);
            if (slider == null)
            {
                output.WriteLine("no active slider named " + args[0]);
                return !Host.quit;
            }
            slider.value = value;
            Host.Step();
        }
        else if (command == "show" && args.Length == 0)
        {
            Show(output);
        }
        else if (command == "quit" && args.Length == 0)
        {
            return false;
        }
        else
        {
            output.WriteLine("unknown command: " + line.Trim() + " (wait S, hold left|right S, enter, type TEXT, click NAME, slide NAME VALUE, show, quit)");
        }
        return !Host.quit;
    }

    static void Run(float seconds)
    {
        // The frame count is rounded to even at a half: wait 1 runs 1 / 0.02 = 50 frames, wait
        // 0.01 rounds 0.5 down to 0 and runs none, and a negative time also runs none.
        for (int i = 0; i < Math.Round(seconds / Host.frame); i++)
        {
            Host.Step();
        }
    }

    static bool TryNumber(string text, out float number)
    {
        // Invariant culture makes the decimal separator a dot whatever the machine's locale, and
        // NumberStyles.Float also accepts exponents such as 1e-1.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
    }

    static IEnumerable<T> Active<T>()
    {
        // Only activeInHierarchy is checked, not enabled, so a disabled button or field is still
        // found; prefabs are absent from Host.Objects and never match.
        return Host.Objects.Where(each => each.activeInHierarchy).Select(each => each.GetComponent<T>()).Where(each => each != null);
    }

    /// <summary>
    /// One line per active object: its name and what a player would see or hear of it.
    /// </summary>
    static void Show(TextWriter output)
    {
        output.WriteLine($"scene {SceneManager.GetActiveScene().buildIndex}, {Host.now:0.00} s");
        foreach (GameObject gameObject in Host.Objects.Where(each => each.activeInHierarchy))
        {
            // The name comes first, then one entry for each known component present, then the
            // position, all joined with commas; a missing sprite, clip or controller leaves
            // nothing after its label.
            var seen = new List<string> { gameObject.name };
            Text text = gameObject.GetComponent<Text>();
            if (text != null)
            {
                seen.Add($"text \"{text.text}\" {text.color}");
            }
            InputField inputField = gameObject.GetComponent<InputField>();
            if (inputField != null)
            {
                seen.Add($"input \"{inputField.text}\"");
            }
            SpriteRenderer spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
            if (spriteRenderer != null)
            {
                seen.Add(spriteRenderer.enabled ? "sprite " + spriteRenderer.sprite?.name : "sprite hidden");
            }
            Image image = gameObject.GetComponent<Image>();
            if (image != null)
            {
                seen.Add("image " + image.sprite?.name);
            }
            Animator animator = gameObject.GetComponent<Animator>();
            if (animator != null)
            {
                seen.Add("animation " + animator.runtimeAnimatorController?.name);
            }
            Slider slider = gameObject.GetComponent<Slider>();
            if (slider != null)
            {
                seen.Add($"slider {slider.value:0.##} of {slider.maxValue:0.##}");
            }
            Button button = gameObject.GetComponent<Button>();
            if (button != null)
            {
                seen.Add(button.interactable ? "button" : "button not interactable");
            }
            AudioSource audioSource = gameObject.GetComponent<AudioSource>();
            if (audioSource != null)
            {
                // The word playing appears only while isPlaying, which PlayOneShot never sets, so
                // a one-shot sound shows up only as last played.
                seen.Add($"audio {audioSource.clip?.name} volume {audioSource.volume:0.##}{(audioSource.isPlaying ? " playing" : string.Empty)}, last played {audioSource.lastPlayed?.name}");
            }
            Camera camera = gameObject.GetComponent<Camera>();
            if (camera != null)
            {
                seen.Add($"camera size {camera.orthographicSize:0.##}");
            }
            seen.Add("at " + gameObject.transform.position);
            output.WriteLine(string.Join(", ", seen));
        }
    }
}
