/*
 * Game state singleton holding disease, wear, timing, score and five need parameters: food,
 * travel, fashion, play and health. Each parameter's setter clamps it to [0,1], and each starts at
 * a random value from 0.5 to 0.9. All five feed ParamAverage, and CopyTo moves the simulated
 * subset to another instance.
 */
using UnityEngine;
using System;

[Serializable]
public class GameState : SerializableSingleton<GameState> {

    public string Disease;
    public string Treatment;
    public SerializableDictionary<string, WearItem> CurrentWear;

    public DateTime GameStarted;
    public DateTime LastSimulationStepDate;
    public DateTime LastVisitedPlaySection;

    public double ActiveTime;

    public double GameTime;

    public bool Dead;

    public double Score;


    public RandomEvent RandomEvent;

    public bool FirstSpam;


    public GameState() {
        GameStarted = UnbiasedTime.UtcNow;
        LastSimulationStepDate = UnbiasedTime.UtcNow;
        // Zero ticks is the earliest DateTime, so any real visit time compares as later.
        LastVisitedPlaySection = new DateTime(0L);

        ActiveTime = 0;
        GameTime = 0;

        Dead = false;

        // params
        Food = UnityEngine.Random.Range(.5f, .9f);

        Travel = UnityEngine.Random.Range(.5f, .9f);

        Play = UnityEngine.Random.Range(.5f, .9f);

        Fashion = UnityEngine.Random.Range(.5f, .9f);

        Health = UnityEngine.Random.Range(.5f, .9f);

        // wear
        CurrentWear = new SerializableDictionary<string, WearItem>();


        Score = 0;

        RandomEvent = null;
    }



    /// <summary>
    /// Copies only the five parameters, Dead, Score and the last step date; disease, treatment,
    /// wear, random event and the other times stay untouched in the target. It writes the backing
    /// fields directly and skips the clamp, because the source values already went through the
    /// setters.
    /// </summary>
    public void CopyTo(GameState that) {

        that.food = food;
        that.travel = travel;
        that.fashion = fashion;
        that.play = play;
        that.health = health;

        that.Dead = Dead;
        that.Score = Score;

        that.LastSimulationStepDate = new DateTime(LastSimulationStepDate.Ticks);
        
    }


    public double ParamAverage() {

        // Plain mean of the five parameters: 0.5, 0.7, 0.9, 0.6 and 0.8 sum to 3.5, which gives
        // 0.7.
        return (food + travel + fashion + health + play)/5;

    }


    double food;

    public double Food {
        get {
            return food;
        }
        set {
            // Clamps into [0,1], so 1.2 stores 1 and -0.3 stores 0; the other four setters follow
            // the same rule.
            food = System.Math.Max(0, System.Math.Min(1, value));
        }
    }

    double travel;

    public double Travel {
        get {
            return travel;
        }
        set {
            travel = System.Math.Max(0, System.Math.Min(1, value));
        }
    }


    double fashion;

    public double Fashion {
        get {
            return fashion;
        }
        set {
            fashion = System.Math.Max(0, System.Math.Min(1, value));
        }
    }


    double play;

    public double Play {
        get {
            return play;
        }
        set {
            play = System.Math.Max(0, System.Math.Min(1, value));
        }
    }

    double health;

    public double Health {
        get {
            return health;
        }
        set {
            health = System.Math.Max(0, System.Math.Min(1, value));
        }
    }
	
}
