/*
 * Shows the outcome of the pending random event stored in GameState. OnEnable puts up the first
 * polaroid, and ThrowItAway discards the event. EatIt adds the event's effect to the matching
 * stat, switches to the second polaroid and writes the result text. It then clears the event so it
 * applies only once.
 */
using UnityEngine;
using UnityEngine.UI;

    public class RandomEventScene : MonoBehaviour
    {
	    public GameObject polariod1;
	    public GameObject polariod2;

	    public Text effectText;

	    void OnEnable()
	    {
			polariod1.SetActive(true);
			polariod2.SetActive(false);
	    }

	    public void ThrowItAway()
	    {
		    SerializableSingleton<GameState>.instance.RandomEvent = null;
	    }

	    public void EatIt()
	    {
		    // With no pending event, nothing changes and the first polaroid stays up.
		    if (SerializableSingleton<GameState>.instance.RandomEvent != null)
		    {
				polariod1.SetActive(false);
				polariod2.SetActive(true);

				string type = string.Empty;

			    // A type with no matching case leaves every stat unchanged and the type text
			    // empty.
			    switch (SerializableSingleton<GameState>.instance.RandomEvent.type)
			    {
					case Simulation.ParamType.Food:
						SerializableSingleton<GameState>.instance.Food += SerializableSingleton<GameState>.instance.RandomEvent.effect;
						type = "food";
				        break;
					case Simulation.ParamType.Travel:
					    SerializableSingleton<GameState>.instance.Travel += SerializableSingleton<GameState>.instance.RandomEvent.effect;
						type = "travel";
					    break;
					case Simulation.ParamType.Fashion:
					    SerializableSingleton<GameState>.instance.Fashion += SerializableSingleton<GameState>.instance.RandomEvent.effect;
						type = "fashion";
					    break;
					case Simulation.ParamType.Health:
					    SerializableSingleton<GameState>.instance.Health += SerializableSingleton<GameState>.instance.RandomEvent.effect;
						type = "health";
					    break;
					case Simulation.ParamType.Play:
					    SerializableSingleton<GameState>.instance.Play += SerializableSingleton<GameState>.instance.RandomEvent.effect;
						type = "play";
						break;
			    }

				string modifier = string.Empty;
				// Negative effects already print their minus sign, so only positive ones get "+".
				if (SerializableSingleton<GameState>.instance.RandomEvent.effect > 0)
					modifier = "+";
				
			    effectText.text = "Boo found " + SerializableSingleton<GameState>.instance.RandomEvent.name;
				// The effect is a fraction shown as a truncated percent: 0.157 on Food gives
				// "(+15% food)", and -0.1 gives "-10%".
				effectText.text += "\n(" + modifier + (int)(SerializableSingleton<GameState>.instance.RandomEvent.effect * 100) + "% " + type + ")";

			    SerializableSingleton<GameState>.instance.RandomEvent = null;
		    }
	    }

    }
