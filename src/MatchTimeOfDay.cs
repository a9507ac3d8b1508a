/*
 * Sets up the lighting and weather for one match. RandomiseTimeOfDay gets a 12-month pattern for
 * the home club's country from GetCountrySeasonalTimes. The fixture month picks an index into the
 * chance arrays. A late kick-off switches to floodlights, and a random roll sets the weather and
 * the fog on the shared SeController. The particle system chosen for rain or snow is kept, so
 * SetWeatherEffectSpeed can retune it later. Until then the field is null and speed calls do
 * nothing.
 */
using UnityEngine;

public class MatchTimeOfDay : MonoBehaviour {

	//Values used for particle effect emission area
	private const float MAX_X = 30f, MAX_Y = 30f;

	private System.Random rng = new System.Random();

	private ParticleSystem weatherParticles;
	private SeController controller;

	//Chance of rain or snow
	private float chanceOfRain = 0.2f;
	private float chanceOfSnow = 0.2f;
	
	//Chance of clouds alone
	private float chanceOfClouds = 0.3f;

	//Chance heavy rain or snow
	private float chanceOfHeavyRain = 0.4f;
	private float chanceOfHeavySnow = 0.4f;

	private bool ALLOW_NIGHT_MATCHES = true;
	private bool ALLOW_WEATHER = true;
	
	private const int JAN = 1;
	private const int FEB = 2;
	private const int MAR = 3;
	private const int APR = 4;
	private const int MAY = 5;
	private const int JUN = 6;
	private const int JUL = 7;
	private const int AUG = 8;
	private const int SEP = 9;
	private const int OCT = 10;
	private const int NOV = 11;
	private const int DEC = 12;

	/// <summary>
	/// Each per-pattern array has six entries, so pattern values must lie between 0 and 5; index 5
	/// gives no rain, snow or cloud.
	/// </summary>
	private float[] snowChances = new float[] {0.8f, 0.4f, 0.2f, 0f, 0f, 0f};
	private float[] rainChances = new float[] {0.2f, 0.3f, 0.3f, 0.2f, 0.1f, 0f};
	
	//Chance of clouds alone
	private float[] overcastChances = new float[] {0f, 0.3f, 0.3f, 0.2f, 0.2f, 0f};
	//Chance of heavy snow when snow falls
	private float[] heavySnowChances = new float[] {0.5f, 0.5f, 0.4f, 0f, 0f, 0f};
	//Chance of heavy rain when rain falls
	private float[] heavyRainChances = new float[] {1f, 0.5f, 0.4f, 0.2f, 0f, 0f};


	public void RandomiseTimeOfDay(int homeID) {
		controller = GameObject.Find("PitchHolder").GetComponent<SeController>();

		int month = Game.instance.g_fixtureTime.Month;

		// DateTime.Month runs 1 to 12, so month-1 picks one of the pattern's twelve slots.
		int[] monthPattern = GetCountrySeasonalTimes(homeID);

		//Chance come from current month
		int pattern = monthPattern[month-1];

		chanceOfSnow = snowChances[pattern];
		chanceOfRain = rainChances[pattern];
		chanceOfClouds = overcastChances[pattern];
		
		chanceOfHeavySnow = heavySnowChances[pattern];
		chanceOfHeavyRain = heavyRainChances[pattern];

		//Check if match is at night time
		if (Game.instance.g_fixtureTime.Hour >= 20 && ALLOW_NIGHT_MATCHES) {
			//turn off daylight
			GetComponent<Light> ().enabled = false;
			// Each Find returns null if the named child is missing, and the chained GetComponent
			// then throws.
			transform.parent.Find ("NightMatchLighting").GetComponent<Light>().enabled = true;
			transform.parent.Find ("NightMatchLighting/NightMatchLights").GetComponent<Projector>().enabled = true;
			controller.nightMatch = true;
		}

		if (ALLOW_WEATHER) {
			//Generate a random number
			double randNum = rng.NextDouble ();
			// One roll is checked against cumulative bands of rain, then snow, then clouds, and
			// sunny takes the rest. With pattern 2 the chances are 0.3, 0.2 and 0.3. A roll of 0.4
			// is above 0.3 but not above 0.5, so it gives snow. A roll of 0.85 is above 0.8, so it
			// gives sunny. With pattern 1 the bands add up to 1.0, so it is never sunny.
			string weatherDescription = "Current Weather: ";
			//Check if rain will fall
			if (randNum <= chanceOfRain) {
				//Check heavier rain falls
				randNum = rng.NextDouble ();
				// A second, separate roll sets the strength; pattern 0 has a heavy-rain chance of
				// 1, so any rain is heavy.
				if (randNum <= chanceOfHeavyRain) {
					weatherParticles = GameObject.Find ("WeatherEffects/HeavyRain").GetComponent<ParticleSystem> ();
					controller.fogDensity = 0.11f;
					weatherDescription += "Heavy rain";
				} else {
					weatherParticles = GameObject.Find ("WeatherEffects/LightRain").GetComponent<ParticleSystem> ();
					controller.fogDensity = 0.07f;
					weatherDescription += "Light rain";
				}
			}
				//Check if snow will fall
			else if (randNum <= chanceOfRain + chanceOfSnow) {
					//Check if heavier snow falls
					randNum = rng.NextDouble ();
				if (randNum <= chanceOfHeavySnow) {
						weatherParticles = GameObject.Find ("WeatherEffects/HeavySnow").GetComponent<ParticleSystem> ();
						controller.fogDensity = 0.11f;
						weatherDescription += "Heavy snow";
					} else {
						weatherParticles = GameObject.Find ("WeatherEffects/LightSnow").GetComponent<ParticleSystem> ();
					controller.fogDensity = 0.07f;
					weatherDescription += "Light snow";
					}
				}
					//Check if clouds will appear (but no rain or snow)
			else if (randNum <= chanceOfRain + chanceOfSnow + chanceOfClouds) {
						controller.fogDensity = 0.06f;
					weatherDescription += "Overcast";
			}	else {
					controller.fogDensity = 0;
					weatherDescription += "Sunny";
					}
					
			//Don't want fog at night, it's too foggy
			if (controller.nightMatch) {
				// This runs after the weather choice, so night always overrides any fog set above.
				controller.fogDensity = 0;
			}
					
			// Overcast and sunny assign no particle system.
			if (weatherParticles != null) {
						weatherParticles.Play ();
					}
		}

		//Set the XY rotation
		float newXValue = (float) (((rng.NextDouble () * 2) - 1) * MAX_X);
		float newYValue = (float) (((rng.NextDouble () * 2) - 1) * MAX_Y);

		// Each angle lies in [-30, 30) degrees. For example, a roll of 0.75 gives (1.5 - 1) * 30 =
		// 15.
		transform.localEulerAngles = new Vector3 (newXValue, newYValue, 0);
	}

	public void SetWeatherEffectSpeed(float speed) {
		if (weatherParticles != null) {
			// MainModule is a struct that writes through to the system, so it is copied to a local
			// before the setter runs.
			if (weatherParticles.main.simulationSpeed != speed) {
				var main = weatherParticles.main;
				main.simulationSpeed = speed;
			}
		}
	}

	private int[] GetCountrySeasonalTimes(int homeClubID) {
		int[] monthPattern = WeatherStaticData.DEFAULT_MEDIUM_N;
		string code = CountryData.GetCode(Club.GetAssociationID(homeClubID));
		int countryID = CountryData.GetCountryIDFromCode(code);
		float countryLat = CountryData.GetLatitude(countryID);
		float countryLong = CountryData.GetLongitude(countryID);

		int COLD_TEMP_THRESHOLD = 55;
		int HOT_TEMP_THRESHOLD = 30;

		// A country-specific entry takes priority. Otherwise latitude sets the band. For example,
		// 60 is cold north, 40 is medium north, 10 is hot north and -35 is medium south. A
		// latitude of exactly 0 takes the northern branch.
		if (WeatherStaticData.WEATHER_PER_COUNTRY.ContainsKey(code)) {
			monthPattern = WeatherStaticData.WEATHER_PER_COUNTRY [code].pattern;
		} else if (countryLat >= 0) {
			if (countryLat > COLD_TEMP_THRESHOLD) {
				monthPattern = WeatherStaticData.DEFAULT_COLD_N;
			} else if (countryLat > HOT_TEMP_THRESHOLD) {
				monthPattern = WeatherStaticData.DEFAULT_MEDIUM_N;
			} else {
				monthPattern = WeatherStaticData.DEFAULT_HOT_N;
			}
		} else {
			//southern hemisphere
			if (countryLat < -COLD_TEMP_THRESHOLD) {
				monthPattern = WeatherStaticData.DEFAULT_COLD_S;
			} else if (countryLat < -HOT_TEMP_THRESHOLD) {
				monthPattern = WeatherStaticData.DEFAULT_MEDIUM_S;
			} else {
				monthPattern = WeatherStaticData.DEFAULT_HOT_S;
			}
		}

		return monthPattern;
	}
}
