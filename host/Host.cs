/*
 * Builds the scene once, then reads standard input line by line and runs each line as one command:
 * advancing frames, calling a method as a button's OnClick would, setting a stick axis, pressing a
 * key or printing an object's state. A line whose command is unknown, names an axis outside
 * sticks, lacks a word, or fails to parse or find its object or method is echoed back after
 * "cannot read".
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;

// The start: a player's touches, sticks and look at the screen, as commands read one a line.
public static partial class Host
{
	public static void Main()
	{
		Build();
		string line;
		while ((line = System.Console.ReadLine()) != null)
			Execute(line);
	}

	public static void Execute(string line)
	{
		string[] words = line.Split(' ', System.StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try
		{
			switch (words[0])
			{
				case "wait":
					// Time becomes whole frames of Engine.step: "wait 1" runs RoundToInt(1 / 0.02)
					// = 50 frames.
					Engine.Run(Number(words[1]));
					return;
				case "click":
					Click(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
					return;
				case "axis" when sticks.Contains(words[1]):
					CrossPlatformInputManager.SetAxis(words[1], Number(words[2]));
					return;
				case "key":
					Engine.PressKey(System.Enum.Parse<KeyCode>(words[1], true));
					return;
				case "show":
					// The rest of the line is joined back, so a name with spaces such as "Island
					// A" works.
					Show(Find(string.Join(" ", words.Skip(1))));
					return;
			}
		}
		catch (System.Exception)
		{
		}
		System.Console.WriteLine("cannot read: " + line);
	}

	static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

	static GameObject Find(string name) => GameObject.Find(name) ?? throw new KeyNotFoundException(name);

	// What a UI button's OnClick does: the method on the object, on one of its components, or on the
	// nearest parent's component that has it; a Button must be on screen and interactable.
	static void Click(GameObject target, string method, string arg)
	{
		Button button = target.GetComponent<Button>();
		// An inactive or non-interactable Button refuses with a message rather than "cannot read";
		// objects without a Button skip this check.
		if (button != null && !(target.activeInHierarchy && button.interactable))
		{
			System.Console.WriteLine(target.name + " can't be clicked now");
			return;
		}
		var receivers = new List<object> { target };
		for (Transform t = target.transform; t != null; t = t.parent)
			receivers.AddRange(t.gameObject.GetComponents<Component>());
		foreach (object receiver in receivers)
		{
			// The first match wins in this order: the GameObject itself, its components, then each
			// parent's up to the root. The parameter count is 0 without an argument and 1 with
			// one, so "click MenuButton1 SetActive true" calls GameObject.SetActive(true).
			MethodInfo m = receiver.GetType().GetMethods().FirstOrDefault(x => x.Name == method && x.GetParameters().Length == (arg == null ? 0 : 1));
			if (m == null) continue;
			try
			{
				m.Invoke(receiver, arg == null ? null : new[] { Argument(arg, m.GetParameters()[0].ParameterType) });
			}
			catch (TargetInvocationException e)
			{
				// The called method's own exception is only logged, and the command still counts
				// as done.
				Debug.LogError(e.InnerException);
			}
			return;
		}
		throw new System.MissingMethodException();
	}

	static object Argument(string arg, System.Type type)
	{
		if (type.IsEnum) return System.Enum.Parse(type, arg, true);
		// A component parameter is named by its object, and gets that object's first component of
		// the type, or null.
		if (typeof(Component).IsAssignableFrom(type)) return Find(arg).GetComponent(type);
		return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
	}

	static void Show(GameObject target)
	{
		Text text = target.GetComponent<Text>();
		Button button = target.GetComponent<Button>();
		System.Console.WriteLine(target.name + ": active " + target.activeInHierarchy + ", position " + target.transform.position
			+ ", rotation " + target.transform.rotation.eulerAngles
			+ (text != null ? ", text \"" + text.text + "\"" : "") + (button != null ? ", interactable " + button.interactable : ""));
	}
}
