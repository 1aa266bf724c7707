/// <summary>
/// Holds FirstWarning's predictions: the first low need and its time, plus warning and death times,
/// in seconds.
/// </summary>
public class SimulationResult {
	public Simulation.ParamType ParamType;
	public int ParamTime;
	
	public int DeathWarningTime;
	
	public int DeathTime;
}
