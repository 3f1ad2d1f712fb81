/*
 * Turns a click on a menu widget into a menu action. Each widget carries this component with flags
 * ticked, and OnClick tests them in a fixed else-if order, so only the first true flag acts. Most
 * branches write the static Level fields (garage, freeride, multiplayer, map, host), then ask
 * MainMenu to switch panel, start the game or change an option. Later panels and StartGame
 * therefore see values set here. Several flags lead to empty branches and do nothing.
 */
using UnityEngine;


public class MainMenu_Buttons : MonoBehaviour {
	public MainMenu mainMenu;
	
	/// <summary>
	/// If several flags are true, the earlier test in OnClick decides; for example, back wins over
	/// every other flag.
	/// </summary>
	public bool back,
				rate,
				start_game,
				career,
				garage,
				vehicle_selected,
				level_start,
				free_ride,
				share_fb,
				share_google,
				share_twitter,
				more_games,
				multiplayer,
				stats,
				about,
				settings,
				quit,
				before_quit,
				getmoney,
				login_fb,
				invite_friend,
				giftbox,
				cloud,
				map_next,
				map_prev,
				map_select,
				close_notenough,
				view_scores,
				submit_scores,
				view_achievements,
				next_veh,
				prev_veh,
				next_cat,
				prev_cat,
				unlock_veh,
				share_to_unlock,
				purchase_vehicle,
				getcoins0,
				getcoins1,
				getcoins2,
				getcoins3,
				getcoins4,
				remove_ads,
				map0,
				map1,
				map2,
				map3,
				map4,
				map5,
				map6,
				map7,
				map8,
				map9,
				cloud_save,
				cloud_get,
				convoy_mode,
				free_roam_mode,
				next_settings,
				next_map,
				truck_prev,
				truck_next,
				join,
				invite,
				invite_players,
				join_players,
				join_random,
				ready,
				weather_day,
				weather_night,
				weather_clear,
				weather_rain,
				weather_snow,
				weather_fog,
				mp_weather_day,
				mp_weather_night,
				mp_weather_clear,
				mp_weather_rain,
				mp_weather_snow,
				mp_weather_fog,
				settings_metrics_left,
				settings_metrics_right,
				settings_engine,
				settings_transmission_left,
				settings_transmission_right,
				settings_steeringmode_left,
				settings_steeringmode_right,
				settings_graphics_left,
				settings_graphics_right,
				settings_pedals_left,
				settings_pedals_right,
				about_site,
				about_forum,
				about_fb,
				about_google,
				about_twitter,
				like_fb,
				subscribe_youtube,
				watch_rewarded,
				follow_google,
				follow_insta,
				lang_eng,
				lang_ita,
				lang_french,
				lang_ger,
				lang_spa;

	/// <summary>
	/// Callback handed to CytarenSdk.PlayVideo; it runs only when the video reports success, and is
	/// the only place here that grants video coins.
	/// </summary>
	void WatchVideoSuc(){
		MainMenu.Instance.AddCoins();
	}

	void OnClick(){
		if(back){
			mainMenu.Back();
		}else if(start_game){
			mainMenu.StartGame();
		}else if(career){
			// Career clears all three mode fields so that values from an earlier free ride, garage
			// or multiplayer visit do not carry into panel 3.
			Level.garage=0;
			Level.freeride=0;
			Level.multiplayer=0;			
			mainMenu.SetPanel(3);			
		}else if(garage){
			// Unlike career, only garage is set here, so freeride and multiplayer keep whatever
			// values they already had.
			Level.garage=1;
			mainMenu.SetPanel(3);
		}else if(vehicle_selected){
			// In single player, career (freeride 0) goes on to panel 5 while free ride starts at
			// once. In multiplayer neither happens, and SelectMode then runs in every case.
			if(Level.multiplayer==0){
				if(Level.freeride==0){
						mainMenu.SetPanel(5);
				}else{
						mainMenu.StartGame();
				}
			}
			mainMenu.modechooser.SelectMode();
		}else if(purchase_vehicle){			
				mainMenu.modechooser.PurchaseVehicle();
		}else if(free_ride){
			Level.garage=0;
			Level.freeride=1;
			Level.multiplayer=0;
			mainMenu.SetPanel(3);			
		}else if(level_start){
			mainMenu.StartGame();
		}else if(rate){
			// Each click grants 5 gold, so 100 becomes 105. It then refreshes the shown coins and
			// records the game as rated before going back.
			Level.SetGold(Level.GetGold()+5);
			mainMenu.RefreshCoins();
			Level.SetGameRated(1);
			mainMenu.Back();
		}else if(multiplayer){
			Level.garage=0;
			// SetPanel(8) runs before multiplayer is set to 1, so that call still sees the
			// previous multiplayer value.
			mainMenu.SetPanel(8);
			Level.multiplayer=1;
		}else if(stats){
			mainMenu.SetPanel(10);
		}else if(settings){
			mainMenu.SetPanel(2);
			CytarenSdk.Instance.ShowInterstitial();
		}else if(about){
			mainMenu.SetPanel(1);			
		}else if(quit){
				Application.Quit();
		}else if(more_games){
			Debug.Log("not quit game");
				mainMenu.Back();			
		}else if(before_quit){
			mainMenu.SetPanel(14);
		}else if(getmoney){
			Debug.Log("PlayVideo(WatchVideoSuc);");
			// No coins are granted here; they arrive through WatchVideoSuc only if the video
			// reports success.
			CytarenSdk.PlayVideo(WatchVideoSuc);
		}else if(giftbox){
			mainMenu.SetPanel(15);
		}else if(cloud){
			mainMenu.SetPanel(16);
		}else if(map0){
				Level.map=0;
				// Each map button stores its index, but only single player starts at once; in
				// multiplayer the click just records the map.
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map1){
				Level.map=1;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map2){
				Level.map=2;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map3){
				Level.map=3;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map4){
				Level.map=4;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map5){
				Level.map=5;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map6){
				Level.map=6;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}else if(map7){
				Level.map=7;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}
			else if(map8){
				Level.map=8;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}
			else if(map9){
				Level.map=9;
				if(Level.multiplayer==0){
						mainMenu.StartGame();
				}
			}
		else if(map_next || map_prev || map_select){
			// do nothing
		}else if(close_notenough){
			mainMenu.container_notenough_coins.SetActive(false);
		}else if(cloud_save){
			mainMenu.SaveToCloud();
		}else if(settings_metrics_left){
			mainMenu.options.ChangeMetrics(false);
		}else if(settings_metrics_right){
			mainMenu.options.ChangeMetrics(true);
		}else if(settings_steeringmode_left){
			mainMenu.options.ChangeSteering(false);
		}else if(settings_steeringmode_right){
			mainMenu.options.ChangeSteering(true);
		}else if(settings_transmission_left){
			mainMenu.options.ChangeGear(false);
		}else if(settings_transmission_right){
			mainMenu.options.ChangeGear(true);
		}else if(settings_graphics_left){
			mainMenu.options.ChangeGraphics(false);
		}else if(settings_graphics_right){
			mainMenu.options.ChangeGraphics(true);
		}else if(settings_pedals_left){
			mainMenu.options.ChangePedals(false);
		}else if(settings_pedals_right){
			mainMenu.options.ChangePedals(true);
		}else if(about_site || about_forum || about_fb || about_google || about_twitter){
		}else if(next_settings){
			// Only multiplayer values 1 and 2 lead anywhere, to panels 9 and 11; any other value
			// leaves the current panel as it is.
			if(Level.multiplayer==1){
				mainMenu.SetPanel(9);
			}else if(Level.multiplayer==2){
				mainMenu.SetPanel(11);
			}
		}else if(truck_prev || truck_next || join){
		}else if(invite_players){
			// Inviting marks this player as host and opens panel 3, while both join buttons only
			// clear host and stay on the current panel.
			Level.host=1;
			mainMenu.SetPanel(3);
		}else if(join_players){
			Level.host=0;
		}else if(join_random){
			Level.host=0;
		}else if(invite){
		}else if(ready){
			mainMenu.multiplayer_gpgs.IAmReady();
		}else if(lang_eng){
			// Each language button sets the live language and stores the same name under the lang
			// key, so the choice persists across runs.
			Localization.language="English";
			PlayerPrefs.SetString("lang","English");
		}else if(lang_ita){
			Localization.language="Italian";
			PlayerPrefs.SetString("lang","Italian");
		}
		else if(lang_ger){
			Localization.language="German";
			PlayerPrefs.SetString("lang","German");
		}
		else if(lang_french){
			Localization.language="French";
			PlayerPrefs.SetString("lang","French");
		}
		else if(lang_spa){
			Localization.language="Spanish";
			PlayerPrefs.SetString("lang","Spanish");
		}
		else if(prev_veh){
				mainMenu.modechooser.ChangeMode(false);
			
		}else if(next_veh){
				mainMenu.modechooser.ChangeMode(true);
			
		}else if(unlock_veh){
			mainMenu.modechooser.UnlockWithCoins();
			
		}else if(login_fb){
			print("ook");
			// The login button runs the same video path as getmoney, so coins come only through
			// WatchVideoSuc on success.
			CytarenSdk.PlayVideo(WatchVideoSuc);
		}else if(weather_day){
			// DayNight takes 0 or 1, and WeatherChange takes 0 clear, 1 rain, 2 snow or 3 fog,
			// matching the flag names.
			mainMenu.DayNight(0);
		}else if(weather_night){
			mainMenu.DayNight(1);
		}else if(weather_clear){
			mainMenu.WeatherChange(0);
		}else if(weather_rain){
			mainMenu.WeatherChange(1);
		}else if(weather_snow){
			mainMenu.WeatherChange(2);
		}else if(weather_fog){
			mainMenu.WeatherChange(3);
		
		}else if(getcoins0 || getcoins1 || getcoins2 || getcoins3 || getcoins4 || remove_ads){
		}
		
	}
	
}
