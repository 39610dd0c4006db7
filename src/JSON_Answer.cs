using System;
using System.Collections.Generic;

using UnityEngine;

#region JSON Structure For Auction House

/// <summary>
/// Generic wrapper around a server answer; the data field holds whatever type the call expects.
/// </summary>
[Serializable]
public class JSON_Answer<T>
{
    public string messageValue;
    public T data;
}

[Serializable]
public class JSON_SupportCodeAnswer
{
    /// <summary>
    /// Every field is a string, so numeric values such as VALUE must be parsed by the reader.
    /// </summary>
    public string ID;// Id del boton. (Ej: Boost Cost).
    public string CODE;// Code de validación.
    public string TYPE;// Tipo de boost que nos envían. (Ej: COST).
    public string VALUE;// Valor del boost. (Ej: 2)
    public string MESSAGE;// Mensaje.
}

#endregion


[Serializable]
public class JSON_RewaredCollected
{
	public int RewardNumberOnCalendar;		// Recompensa que le toca, basado en el servidor, al cliente.
	public string Status;					// El estado del share reward que le toca en el calendario.
}



/// <summary>
/// Groups the global tournament state with the player's own team data into one answer.
/// </summary>
[Serializable]
public class JSON_TeamAndTournaments_Data
{
	public JSON_TeamAndTournamentsGlobal GlobalData;
	public JSON_PlayerTeamData PlayerData;
}

[Serializable]
public class JSON_TeamAndTournamentsGlobal
{
	public int Number;								// Id global del torneo. Nos indica cual es el numero de torneo.
	/// <summary>
	/// StartTime and EndTime are in server time, not device time, so comparing them to the local
	/// clock can drift.
	/// </summary>
	public double StartTime;						// Momento en server time en el que se lanzo este torneo.
	public double EndTime;							// Momento en server time en el que finalizara este torneo.
	/// <summary>
	/// Seconds left counted by the server; it goes stale as soon as the answer is received.
	/// </summary>
	public double TimeToFinish;						// Segundos que faltan para que finalice este torneo.
	public double Duration;							// Cantidad de segundos que dura este torneo.
	public List<JSON_TeamStatus> TeamsStatus;		// Todas las posiciones de los equipos.

}

/// <summary>
/// Estos datos los tiene que recibir el cliente del server y también conoce estos valores para chequear si tuvo premios mientras estuvo ausente.
/// </summary>
[Serializable]
public class JSON_TeamStatus
{
	public int ID;									// ID del equipo al que pertenece este tracking.
	public double Points;							// Ganancia del jugador en este torneo.

	public double LastPos;							// Ultima posición del jugador para este torneo.
	public double LastPoints;						// Ultima ganancia del jugador para este torneo.
	/// <summary>
	/// Counts are indexed by finishing position.
	/// </summary>
	public double[] MedalsByPos;					// Medallas actuales del jugador para este torneo.
}


[Serializable]
public class JSON_PlayerTeamData
{
	public string SelectedTeam;						// El team seleccionado por el player.
	public string SelectedDate;						// Fecha en la que se selecciono el team.
	public int LastTournamentEarned;				// Última cantidad de Fragments que ganamos por el torneo anterior.
	public int TournamentsPlayed;					// Cantidad de torneos jugados (ganados/perdidos) por el jugador.
	/// <summary>
	/// Compared against the global Number to tell whether the player signed up for the current
	/// tournament.
	/// </summary>
	public double RegisteredAtTournamentNumber;		// Este era el número del torneo en el que podiamos participar.
	public double PointsNow;						// Ganancia total.
	public double PointsLast;						// Ganancia del último torneo.
	public double[] Medals;							// Medallas ganadas en torneos por posición.
	/// <summary>
	/// Indexed by team, in the same order the team list uses.
	/// </summary>
	public double[] TimesPlayedByTeam;				// Cuántas veces uso cada equipo.
}

[Serializable]
public class JSON_TournamentBountyCollect
{
	public double lastNumber;				// Número del último torneo que ganamos premio.
	public double lastEarned;				// Fragments ganados en el último torneo.
}
