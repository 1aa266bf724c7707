/*
 * Runs the pet's needs simulation. Every two seconds of unscaled time, Update advances the shared
 * GameState to the current UTC time, then reacts by opening the end, death warning, random event
 * or special offer screen through SceneSwitcher. Simulate consumes elapsed time in steps of at
 * most 60 seconds: it lowers needs at hourly rates, adds score, and marks death once the average
 * need drops below 0.1. FirstWarning runs the same steps on copies of the state to predict when a
 * need runs low, when the warning comes and when death occurs. IsNight gives a seeded bedtime
 * window for each local day, which decides relax during offline catch-up.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public class Simulation : MonoBehaviour {
	
	public enum ParamType {
		Surprise, Food, Fashion, Health, Play, Travel
	}
	
	/// <summary>
	/// Loss per hour for each need. Food falls even in relax, while the others fall only when not
	/// relaxing.
	/// </summary>
	public const double foodEffect = 0.03;
	public const double travelEffect = 0.01;
	public const double playEffect = 0.05;
	public const double fashionEffect = 0.02;
	public const double healthEffect = 0.01;
			
	public SceneSwitcher sceneSwitcher;
	
	/// <summary>
	/// Unscaled time of the next tick, two seconds after the last one.
	/// </summary>
	private float simulateUpdateTime;
	
    /// <summary>
    /// True after start or resume, so the first catch-up judges relax by the night schedule for the
    /// time spent away instead of by the live relax flag.
    /// </summary>
    private bool mOfflineSimulation;
    /// <summary>
    /// The warning fires below an average of 0.2 and is re-armed only above 0.25, so an average
    /// hovering near 0.2 does not show it repeatedly.
    /// </summary>
    private bool mDeathWarningShowed;

	void Start() {
		mOfflineSimulation = true;
	}
	
	void OnApplicationPause(bool pauseStatus) {
		if (!pauseStatus) {
			mOfflineSimulation = true;
		}
	}
	
	/// <summary>
	/// Scratch copies for FirstWarning, created on first use and reused afterwards.
	/// </summary>
	private static GameState tmpGameState;
	private static GameState tmpLastGameState;
	
	void Update () {
		if (Time.unscaledTime > simulateUpdateTime) {
			var gameState = SerializableSingleton<GameState>.instance;
			DateTime now = UnbiasedTime.UtcNow;
			// A dead state is no longer simulated, though ActiveTime still grows below.
			if (!gameState.Dead) {
				Simulate(now, gameState, mOfflineSimulation);
				mOfflineSimulation = false;

				// Only one reaction happens per tick, in this order: death, warning, warning
				// re-arm, then the main-screen events.
				if (gameState.Dead) {
					sceneSwitcher.EnableEndScene();
				}
                else if (!mDeathWarningShowed && gameState.ParamAverage() < 0.2) {
                    mDeathWarningShowed = true;
                    sceneSwitcher.EnableDeathWarningScene();
                }
                else if (mDeathWarningShowed && gameState.ParamAverage() > 0.25) {
                    mDeathWarningShowed = false;
                }
                else if (sceneSwitcher.isMainSceneActive())
                {
                    // Random events and the special offer are handled only while the main screen
                    // is active.
                    if(gameState.RandomEvent == null)
                    {
                        //Randomize event time - generate time after 48 hours.        
	                    while(true){
                            // 2880 to 4320 minutes is 48 to 72 hours ahead, and the integer
                            // Random.Range excludes the upper bound. Dates that fall at night are
                            // rejected and drawn again.
                            var randomMinutes = UnityEngine.Random.Range(2880, 4320);
	                        DateTime newDate = now.AddMinutes(randomMinutes);
		                    if (!Simulation.IsNight(newDate)) {
                                gameState.RandomEvent = makeRandomEvent();
                                gameState.RandomEvent.dateTime = newDate;
                                break;
                            }
                        }
                    }else if(gameState.RandomEvent != null && !gameState.RandomEvent.showed && gameState.RandomEvent.dateTime < now){
                        // The event is shown at most once, because showed is set before the screen
                        // switch.
                        gameState.RandomEvent.showed = true;

                        sceneSwitcher.EnableRandomEventScene();
                    }
                    else if (!SerializableSingleton<ShopState>.instance.SpecialOfferShown && (now - SerializableSingleton<ShopState>.instance.ShopStarted).TotalDays > 3) {
                        SerializableSingleton<ShopState>.instance.SpecialOfferShown = true;
                        sceneSwitcher.EnableSpecialOfferScene();
                    }
                }
			}
			
			// Ticks use unscaled time, so a zero Time.timeScale does not stop the simulation.
			simulateUpdateTime = Time.unscaledTime + 2;
			
			// Adds the two seconds between ticks; the value is in days.
			double simTime = 2;
			// 2 / 86400 days, about 0.0000231, is added per tick.
			simTime /= 60*60*24;
			SerializableSingleton<GameState>.instance.ActiveTime += simTime;
		}
	}
    
	
	/// <summary>
	/// Catches up from LastSimulationStepDate to utcNow. Each step advances that date, so the loop
	/// recomputes the remainder: 150 seconds become steps of 60, 60 and 30. If the date is already
	/// at or past utcNow no step runs, and death ends the loop early.
	/// </summary>
	public static void Simulate(DateTime utcNow, GameState gameState, bool offlineSimulation) {
        var timeSpan = utcNow.Subtract(gameState.LastSimulationStepDate);
        var totalSeconds = timeSpan.TotalSeconds;
        while (totalSeconds > 0) {
            
            if (totalSeconds > 60) {
                Simulate(60, gameState, offlineSimulation);
            }
            else {
                Simulate(totalSeconds, gameState, offlineSimulation);
            }
            
            timeSpan = utcNow.Subtract(gameState.LastSimulationStepDate);
            totalSeconds = timeSpan.TotalSeconds;
            
            if(gameState.Dead){
                break;
            }
        }
    }

	/// <summary>
	/// One step of dt seconds. Needs fall linearly with the hours elapsed, and score grows by ten
	/// per day for each need at its current level; for example, all five needs at 0.5 for one day
	/// add 25.
	/// </summary>
	public static void Simulate(double dt, GameState gameState, bool offlineSimulation) {
        
		// Below an average of 0.1 the step only sets Dead and moves the date, leaving the needs
		// unchanged.
		if (gameState.ParamAverage() >= 0.1) {
			// 3600 seconds give one hour.
			double hourCount = dt/(60*60);
			
			double dayCount = hourCount/24;
			
			gameState.GameTime += dayCount;
			
			bool relax;
			// Offline steps judge relax from the night schedule at each step's own start time;
			// live steps use the on-screen relax flag.
			if (offlineSimulation) {
				relax = IsNight(gameState.LastSimulationStepDate);
			} else {
				relax = RelaxScene.Relax;
			}
			
			gameState.Food -= foodEffect * hourCount;
			
			if (!relax) {
				gameState.Travel -= travelEffect * hourCount;
				gameState.Play -= playEffect * hourCount;
				gameState.Fashion -= fashionEffect * hourCount;
				gameState.Health -= healthEffect * hourCount;
			}
			
			gameState.Score += gameState.Food * 10 * dayCount;
			gameState.Score += gameState.Travel * 10 * dayCount;
			gameState.Score += gameState.Play * 10 * dayCount;
			gameState.Score += gameState.Fashion * 10 * dayCount;
			gameState.Score += gameState.Health * 10 * dayCount;
            
		} else {
			gameState.Dead = true;
        }
		
        // The date moves by dt, rounded to ticks, in both branches, which lets the caller's loop
        // reach utcNow.
        gameState.LastSimulationStepDate = gameState.LastSimulationStepDate.AddTicks((long)Math.Round(dt * TimeSpan.TicksPerSecond));
	}

	/// <summary>
	/// Predicts, in whole seconds after the real state's last step date, when a need first reaches
	/// 0.3, when the average falls below 0.2 and when death occurs. It steps an hour at a time;
	/// when a condition first appears, it rewinds to the state before that hour and repeats the
	/// hour in 30-second steps, recording the time once the condition shows again.
	/// </summary>
	public static SimulationResult FirstWarning(){
		var result = new SimulationResult();
		
		if (tmpGameState == null) {
			tmpGameState = new GameState();
		}
		
		if (tmpLastGameState == null) {
			tmpLastGameState = new GameState();
		}
		
		bool firstParamEvent = false;
		bool deathWarningEvent = false;
		bool deathEvent = false;
		
		bool paramEvent = false;
		
		// 3600 for the coarse search, 30 while refining a found event.
		var dt = 3600;
		
        // tmpLastGameState holds the state from before the latest step, so a detected event can be
        // rewound.
        SerializableSingleton<GameState>.instance.CopyTo(tmpGameState);
		SerializableSingleton<GameState>.instance.CopyTo(tmpLastGameState);

		while (true) {
			// The death warning and death are checked before any single need. For example, if the
			// average crosses 0.2 at 34210 seconds, the hour ending at 36000 seconds detects it,
			// the run rewinds to 32400 seconds, and the refined step ending at 34230 seconds is
			// recorded. A condition already true at the start is recorded as 0.
			if (!deathWarningEvent && tmpGameState.ParamAverage() < 0.2) {
				if (paramEvent) {
					deathWarningEvent = true;
					result.DeathWarningTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (!deathEvent && tmpGameState.Dead) {
				 if (paramEvent) {
					deathEvent = true;
					result.DeathTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (!firstParamEvent && tmpGameState.Food <= 0.3) {
				if (paramEvent) {
					firstParamEvent = true;
					result.ParamType = ParamType.Food;
					result.ParamTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (!firstParamEvent && tmpGameState.Travel <= 0.3) {
				if (paramEvent) {
					firstParamEvent = true;
					result.ParamType = ParamType.Travel;
					result.ParamTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (!firstParamEvent && tmpGameState.Fashion <= 0.3) {
				if (paramEvent) {
					firstParamEvent = true;
					result.ParamType = ParamType.Fashion;
					result.ParamTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (!firstParamEvent && tmpGameState.Play <= 0.3) {
				if (paramEvent) {
					firstParamEvent = true;
					result.ParamType = ParamType.Play;
					result.ParamTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (!firstParamEvent && tmpGameState.Health <= 0.3) {
				if (paramEvent) {
					firstParamEvent = true;
					result.ParamType = ParamType.Health;
					result.ParamTime = (int) tmpGameState.LastSimulationStepDate.Subtract(SerializableSingleton<GameState>.instance.LastSimulationStepDate).TotalSeconds;
					paramEvent = false;
					dt = 3600;
				} else {
					tmpLastGameState.CopyTo(tmpGameState);
					paramEvent = true;
					dt = 30;
				}
			} else if (firstParamEvent && deathEvent && deathWarningEvent) {
				break;
			} else {
				tmpGameState.CopyTo(tmpLastGameState);
				Simulate(dt, tmpGameState, true);
			}
		}
		
		return result;
	}


    /// <summary>
    /// Cache for the last computed day: its seed and that day's sleep and wake times.
    /// </summary>
    private static int IsNightSeed;
    private static DateTime IsNightSleepDate, IsNightWakeDate;

    public static bool IsNight(DateTime time){
		DateTime localTime = time.ToLocalTime();
		
		// The seed changes with the local day, so each day gets its own window, and the window is
		// recomputed only when the seed changes.
		int seed = localTime.DayOfYear + localTime.Year;
		if (seed != IsNightSeed) {
			IsNightSeed = seed;
			System.Random nightRandom = new System.Random(seed);
			
			// sleep from 19 to 20 hour
			IsNightSleepDate = new DateTime(localTime.Year, localTime.Month, localTime.Day, 19 + nightRandom.Next(2), nightRandom.Next(60), nightRandom.Next(60));
			
			// wake from 7 to 8 hour
			IsNightWakeDate = new DateTime(localTime.Year, localTime.Month, localTime.Day, 7 + nightRandom.Next(2), nightRandom.Next(60), nightRandom.Next(60));
		}
		
		// Night runs from the sleep time to midnight and from midnight to the wake time on the
		// same date. For example, with sleep at 19:42 and wake at 7:15, 23:00 and 06:00 are night
		// and 12:00 is not.
		if (localTime >= IsNightSleepDate || localTime <= IsNightWakeDate) {
			return true;
		}
		
		return false;
	}
	
	public static bool IsNight(){
        return IsNight(UnbiasedTime.UtcNow);
    }

    /// <summary>
    /// Picks one of twelve events with equal chance; each targets food or health with an effect of
    /// 0.1, six negative and six positive.
    /// </summary>
    private static RandomEvent makeRandomEvent(){
        var randomEvent = new RandomEvent();
        randomEvent.showed = false;
        switch(UnityEngine.Random.Range(0,12)){
            case 0:
                randomEvent.name = "Old Chewing Gum";
                randomEvent.effect = -0.1;
                randomEvent.type = Simulation.ParamType.Food;
                break;
            case 1:
                randomEvent.name = "Used Napkin";
                randomEvent.effect = -0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 2:
                randomEvent.name = "Pou";
                randomEvent.effect = -0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 3:
                randomEvent.name = "Lost Car Keys";
                randomEvent.effect = -0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 4:
                randomEvent.name = "Plastic Bag";
                randomEvent.effect = -0.1;
                randomEvent.type = Simulation.ParamType.Food;
                break;
            case 5:
                randomEvent.name = "Rubber Glove";
                randomEvent.effect = -0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 6:
                randomEvent.name = "Cookie";
                randomEvent.effect = +0.1;
                randomEvent.type = Simulation.ParamType.Food;
                break;
            case 7:
                randomEvent.name = "Ice Cream Cone";
                randomEvent.effect = +0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 8:
                randomEvent.name = "Hot Dog";
                randomEvent.effect = +0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 9:
                randomEvent.name = "Sausage";
                randomEvent.effect = +0.1;
                randomEvent.type = Simulation.ParamType.Food;
                break;
            case 10:
                randomEvent.name = "Apple";
                randomEvent.effect = +0.1;
                randomEvent.type = Simulation.ParamType.Health;
                break;
            case 11:
                randomEvent.name = "Pizza";
                randomEvent.effect = +0.1;
                randomEvent.type = Simulation.ParamType.Food;
                break;
        }
        return randomEvent;
    }
}
