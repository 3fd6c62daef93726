/*
 * Builds the main menu from values kept in PlayerPrefs, which is the only state its methods share.
 * Awake sends a player with no stored name to the "UserName" scene; otherwise it shows the name
 * with a rank label. Start then writes defaults for any missing progress, weapon, coin and
 * statistics keys, shows the coin count, and rewrites the fakeResults lists on every run. Update
 * redraws the name and rank each frame from the same keys, and quits on Escape. Awake runs before
 * Start, so on a first launch the rank is worked out before the level keys exist.
 */
using UnityEngine;

/// <summary>
/// Unity calls Awake, Start and Update on this component, and no other method of the class calls
/// them. OpenLock is the only member that raises the level flags that CheckHighestRank reads.
/// </summary>
public class mainMenuScript : MonoBehaviour {

	/// <summary>
	/// Must be set in the Inspector. Awake and Update write its text with no null check, so a
	/// missing reference throws an exception each frame.
	/// </summary>
	public TextMesh Username;
	/// <summary>
	/// Written once in Start with the goldCoins value. Later changes to that key only show up after
	/// Start runs again.
	/// </summary>
	public TextMesh Coins;
	public Transform nameChange;
		
	/// <summary>
	/// Awake runs before Start, so the name label is filled before any defaults are written. When
	/// the name key is missing, the menu hands off to the name-entry scene instead.
	/// </summary>
	void Awake () {

		// HasKey is checked rather than the string's value, so a stored but empty name still
		// counts as present and stays on this menu.
		if (!PlayerPrefs.HasKey ("Username")) {
			// A new player has no name key yet, so the name-entry scene is loaded. The rest of
			// Awake is skipped, which leaves the label unset.
			Application.LoadLevel("UserName");
		}

		else {
			// On a first launch the level keys have not been written yet, because Start comes
			// later. PlayerPrefs.GetInt returns 0 for a missing key, so the rank falls through to
			// the ROOKIE text.
			string rank = CheckHighestRank();
			// Two spaces come before the bracketed rank. For a name "Sam" and a MEDIUM result, the
			// label reads "Sam  (" + the MEDIUM text + ")". Update rebuilds the same string each
			// frame.
			Username.text = PlayerPrefs.GetString("Username") + "  (" + rank + ")";
		}
	}

	/// <summary>
	/// Returns the localized label of the highest grade whose flag is exactly 1. The checks run
	/// from highest to lowest, and the first match wins. Any other stored value, such as 0 or 2,
	/// counts as not reached.
	/// </summary>
	string CheckHighestRank()
	{
		// Master is tested first, so it wins whenever it is set, whatever the lower flags hold.
		// For example, medium=1, pro=1 and the rest 0 skips master and proplus and returns the PRO
		// text.
		if (PlayerPrefs.GetInt ("masterLevel") == 1)
			return Locale.GetStringByKey ("MASTER");
		if (PlayerPrefs.GetInt ("proplusLevel") == 1)
			return Locale.GetStringByKey ("PROPLUS");
		if (PlayerPrefs.GetInt ("proLevel") == 1)
			return Locale.GetStringByKey ("PRO");
		if (PlayerPrefs.GetInt ("mediumLevel") == 1)
			return Locale.GetStringByKey ("MEDIUM");
		
		// This is reached when none of the four flags equals 1, including when the keys are
		// missing, since GetInt gives 0.
		return Locale.GetStringByKey ("ROOKIE");
	}

	/// <summary>
	/// Most keys are written only when absent, so stored progress survives restarts. The
	/// fakeResults keys are different: they are overwritten unconditionally on every run. This
	/// means the values set here are in place before any later scene reads them, but only after
	/// Awake has already run.
	/// </summary>
	void Start () {

		// The presence of mediumLevel alone decides whether all four level flags get their 0
		// defaults. If that key exists, the other three are left as they are.
		if (!PlayerPrefs.HasKey ("mediumLevel")) {
			PlayerPrefs.SetInt ("mediumLevel", 0);
			PlayerPrefs.SetInt ("proLevel", 0);
			PlayerPrefs.SetInt ("proplusLevel", 0);
			PlayerPrefs.SetInt ("masterLevel", 0);
		}		
				
		// Starts the player's own results as an empty string when no results have been stored yet.
		if (!PlayerPrefs.HasKey ("personalResults")) {
			PlayerPrefs.SetString("personalResults", string.Empty);
		}
				
		// A first launch grants 3 extra bullets. An existing count, including 0, is kept.
		if (!PlayerPrefs.HasKey ("extraBullets")) {
			PlayerPrefs.SetInt("extraBullets", 3);
		}

		// Coins start at 0 only when the key is missing. This default must come before the coin
		// label is filled, so a first launch shows "0" rather than relying on GetInt's fallback.
		if (!PlayerPrefs.HasKey ("goldCoins")) {
			PlayerPrefs.SetInt("goldCoins", 0);
		}

		// Index 0 selects the first gun by default. The two lock keys below start at 0 for the
		// machine gun and the shotgun.
		if (!PlayerPrefs.HasKey ("selectedGun")) {
			PlayerPrefs.SetInt("selectedGun", 0);
		}

		// Each weapon key is checked on its own, so a missing one is added without touching the
		// others.
		if (!PlayerPrefs.HasKey ("machinegunlock")) {
			PlayerPrefs.SetInt("machinegunlock", 0);
		}

		if (!PlayerPrefs.HasKey ("shotgunlock")) {
			PlayerPrefs.SetInt("shotgunlock", 0);
		}

		// Adding string.Empty turns the int into text. For example, 120 coins shows as "120".
		Coins.text = PlayerPrefs.GetInt ("goldCoins") + string.Empty;

		// The shot counters get 0 defaults independently of each other.
		if (!PlayerPrefs.HasKey ("shots")) 
			PlayerPrefs.SetInt("shots", 0);		
		if (!PlayerPrefs.HasKey ("shotsHit"))  
			PlayerPrefs.SetInt("shotsHit", 0);

		// Each fakeResults string holds entries separated by ';'. Each entry has three ':' fields:
		// a name, a decimal number and an integer. Because these keys are rewritten on every
		// Start, anything else written to them earlier is replaced here.
		PlayerPrefs.SetString("fakeResults0", "Donna Price:24.2108:17;Nicole Rogers:24.6172:14;Deborah Collins:25.2225:9;Tina Garcia:25.423:1;Thomas Lee:25.5039:15;Linda Evans:26.4293:18;Julie Allen:26.772:15;Irene Hughes:27.1604:0;Ryan Carter:27.3925:4;Gary Ross:28.0023:17;Sean Allen:31.6217:81;Keith Harris:34.053:26;Scott Howard:35.0133:64;Michelle Harris:36.5433:83;Brian Cooper:37.8093:66;Beverly Campbell:41.2799:46;Richard Ramirez:42.4826:86;Stephanie Ross:45.2064:89;Linda Morgan:48.0526:52;Fred Brown:52.5345:23;Joyce Barnes:54.0141:111;Evelyn Patterson:54.0589:31;Martha Davis:58.1985:24;Jose Price:60.859:61;Carol Adams:63.1111:75;Douglas Lee:63.4436:89;Maria Gray:64.3445:118;Frank Russell:67.6462:107;Eric Martin:69.8908:56;Anna Powell:81.6895:103;Susan Watson:85.3337:100;Dorothy Bailey:88.5403:76;Sandra Wright:89.2079:35;Clarence Gray:89.2567:65;Timothy Coleman:92.2714:108;Stephen Bailey:92.6573:81;Joan Miller:98.1266:55;Terry Alexander:100.5491:78;Eugene Carter:101.1767:35;Lori Long:106.2766:54;Martha Reed:107.4165:108;Mark Clark:108.7829:27;Judy Garcia:109.2718:90;Anne Stewart:109.2909:37;Harry Roberts:109.6467:80;Sharon Cox:111.0319:85;John Green:111.7551:45;Arthur Edwards:113.3812:39;Jane Robinson:116.8681:33;Johnny Bell:117.039:106");
		PlayerPrefs.SetString("fakeResults1", "Eric Martin:25.36721:15;Joyce Barnes:26.41144:6;Dorothy Bailey:30.82046:9;Stephen Bailey:31.01263:8;Clarence Gray:33.45804:98;Sean Allen:33.76934:116;Evelyn Patterson:33.85327:116;Gary Ross:35.00827:101;Arthur Edwards:39.03229:20;Fred Brown:46.30032:41;Irene Hughes:46.3936:32;Stephanie Ross:48.10443:80;Keith Harris:50.22864:28;Lori Long:51.17134:39;Frank Russell:52.34636:77;Thomas Lee:53.24495:74;Donna Price:57.43991:31;Michelle Harris:60.59713:37;Anne Stewart:60.62892:105;Anna Powell:61.73607:113;Judy Garcia:62.24383:88;Eugene Carter:65.06478:86;Julie Allen:69.69666:105;Richard Ramirez:71.66467:99;Jane Robinson:74.07906:22;Scott Howard:81.15899:58;Deborah Collins:81.22147:63;Harry Roberts:83.73486:23;Terry Alexander:89.67145:100;Tina Garcia:92.87322:64;Jose Price:95.46537:45;Carol Adams:95.71078:80;Sharon Cox:97.43019:80;Nicole Rogers:99.70829:36;Ryan Carter:99.74206:23;Mark Clark:99.86559:65;Martha Davis:100.31373:37;Joan Miller:102.35918:60;Linda Evans:105.71308:94;Johnny Bell:112.53869:114;Brian Cooper:112.79455:28;Martha Reed:114.47964:114;Susan Watson:117.47912:101;Sandra Wright:119.51126:97;John Green:120.06731:52;Douglas Lee:121.10879:38;Beverly Campbell:125.54278:50;Maria Gray:126.59251:103;Linda Morgan:126.61484:78;Timothy Coleman:131.48773:27");
		PlayerPrefs.SetString("fakeResults2", "Thomas Lee:27.8892:15;Mark Clark:28.5852:3;Stephanie Ross:29.604:1;Douglas Lee:30.17148:13;Clarence Gray:36.49788:39;Sandra Wright:41.8146:64;Keith Harris:42.54684:46;Frank Russell:44.4606:85;Tina Garcia:50.72292:61;Evelyn Patterson:51.29124:90;Stephen Bailey:51.84456:106;John Green:53.05104:111;Beverly Campbell:55.29396:46;Linda Morgan:60.25728:60;Michelle Harris:65.79264:64;Johnny Bell:66.28236:90;Brian Cooper:68.43492:110;Arthur Edwards:70.01676:109;Julie Allen:74.59608:63;Ryan Carter:76.48632:40;Martha Reed:78.91404:69;Scott Howard:81.0702:43;Dorothy Bailey:81.42876:103;Sharon Cox:81.85968:37;Nicole Rogers:83.52996:65;Linda Evans:87.02004:93;Fred Brown:93.80676:76;Jane Robinson:94.57764:44;Susan Watson:96.42876:112;Richard Ramirez:99.4332:113;Sean Allen:100.3902:52;Joyce Barnes:101.30748:52;Jose Price:101.78976:21;Irene Hughes:104.7132:25;Anna Powell:106.46592:42;Carol Adams:106.88964:64;Gary Ross:110.06052:66;Terry Alexander:112.59252:39;Eric Martin:116.59236:70;Martha Davis:122.96616:67;Anne Stewart:123.13524:77;Judy Garcia:123.3948:96;Joan Miller:124.04304:96;Deborah Collins:124.84296:69;Eugene Carter:127.70652:39;Timothy Coleman:132.4992:112;Harry Roberts:137.60664:46;Maria Gray:140.15064:64;Donna Price:140.79984:112;Lori Long:140.86056:85");
		PlayerPrefs.SetString("fakeResults3", "Beverly Campbell:77.935505:11;Eugene Carter:87.19346:22;Jose Price:87.789345:3;Terry Alexander:92.20992:13;Julie Allen:94.64193:26;Martha Davis:104.555525:78;Joan Miller:108.078665:59;Stephanie Ross:109.722205:70;Donna Price:110.720095:102;John Green:112.184185:95;Jane Robinson:126.116535:45;Mark Clark:126.605675:98;Thomas Lee:129.16404:112;Judy Garcia:129.635235:31;Harry Roberts:140.76206:72;Scott Howard:145.93577:79;Nicole Rogers:147.659785:112;Susan Watson:153.61364:57;Frank Russell:156.20882:123;Deborah Collins:158.62122:63;Eric Martin:168.553685:60;Stephen Bailey:174.097395:38;Tina Garcia:183.789175:111;Dorothy Bailey:190.03644:117;Johnny Bell:199.898605:117;Ryan Carter:202.90245:94;Anne Stewart:206.16622:83;Fred Brown:206.773575:78;Linda Evans:209.69491:88;Douglas Lee:215.688355:121;Martha Reed:217.525035:48;Linda Morgan:221.474045:107;Irene Hughes:226.23206:88;Sandra Wright:237.45601:124;Clarence Gray:242.40883:75;Timothy Coleman:246.87399:86;Joyce Barnes:249.80587:72;Michelle Harris:250.32757:84;Anna Powell:256.137865:35;Lori Long:259.543715:66;Sean Allen:263.80556:70;Sharon Cox:263.86439:121;Evelyn Patterson:266.573345:29;Arthur Edwards:274.470255:95;Carol Adams:275.280555:38;Keith Harris:275.712715:119;Gary Ross:277.661875:60;Brian Cooper:280.544915:114;Richard Ramirez:285.875875:20;Maria Gray:295.72398:75");
		PlayerPrefs.SetString("fakeResults4", "Keith Harris:87.034155:15;Johnny Bell:96.609825:14;Eric Martin:97.859775:8;Carol Adams:104.622375:92;Maria Gray:106.671435:69;Linda Morgan:107.315325:24;Fred Brown:112.859955:71;Sharon Cox:114.713625:24;Anna Powell:115.62447:117;Sean Allen:134.198805:40;Gary Ross:149.365905:94;Sandra Wright:156.63921:120;John Green:157.179555:28;Timothy Coleman:160.502355:28;Harry Roberts:161.522985:118;Evelyn Patterson:161.622045:24;Brian Cooper:163.11711:30;Michelle Harris:172.60893:127;Anne Stewart:180.411465:58;Martha Davis:183.50631:83;Eugene Carter:184.97232:115;Arthur Edwards:190.76967:111;Jane Robinson:192.50907:84;Irene Hughes:196.98081:53;Mark Clark:200.04738:50;Tina Garcia:202.94664:44;Terry Alexander:207.97998:88;Clarence Gray:216.899475:31;Lori Long:217.255935:107;Stephen Bailey:218.79975:70;Joyce Barnes:218.9148:48;Richard Ramirez:219.524175:38;Martha Reed:225.26907:42;Susan Watson:228.611175:108;Deborah Collins:229.075275:29;Joan Miller:230.55552:55;Frank Russell:237.302325:125;Donna Price:251.29416:94;Stephanie Ross:262.661295:45;Dorothy Bailey:263.286855:57;Nicole Rogers:264.285645:124;Ryan Carter:281.13657:110;Jose Price:290.142645:31;Douglas Lee:290.266665:74;Julie Allen:293.89113:32;Judy Garcia:295.60908:52;Linda Evans:304.60209:129;Thomas Lee:306.152145:96;Beverly Campbell:311.03631:81;Scott Howard:313.00386:52");
		PlayerPrefs.SetString("fakeResults5", "Ryan Carter:86.578265:14;Stephanie Ross:90.37753:27;Martha Davis:93.98881:6;Timothy Coleman:95.361285:7;Stephen Bailey:96.440405:23;Gary Ross:101.927845:94;Sean Allen:103.87309:88;Donna Price:113.10096:124;Beverly Campbell:125.46041:115;Clarence Gray:129.6215:88;Johnny Bell:130.179715:116;Keith Harris:132.928765:71;Arthur Edwards:136.50704:113;Eric Martin:141.596985:86;Nicole Rogers:144.035255:71;Lori Long:146.000385:77;Susan Watson:150.5028:90;Dorothy Bailey:153.453775:26;Evelyn Patterson:154.382015:104;Martha Reed:175.415425:92;Carol Adams:181.944675:35;Thomas Lee:183.681845:124;Anne Stewart:193.432465:39;Jose Price:199.19645:72;Irene Hughes:199.709565:113;John Green:204.68389:76;Maria Gray:205.0984:68;Sandra Wright:210.67481:124;Joyce Barnes:216.230105:74;Jane Robinson:219.39141:65;Douglas Lee:220.013175:97;Anna Powell:236.926905:42;Eugene Carter:240.14807:69;Scott Howard:242.042065:99;Frank Russell:245.613985:34;Deborah Collins:246.151495:69;Joan Miller:249.615585:115;Linda Evans:253.580695:77;Judy Garcia:253.66331:45;Julie Allen:260.41314:86;Sharon Cox:261.861465:117;Fred Brown:271.285315:65;Tina Garcia:272.374275:84;Brian Cooper:300.035335:48;Harry Roberts:308.44997:37;Terry Alexander:308.59675:41;Michelle Harris:309.61929:53;Mark Clark:319.42813:95;Linda Morgan:319.851455:119;Richard Ramirez:329.465135:69");
		PlayerPrefs.SetString("fakeResults6", "Timothy Coleman:131.1332:28;John Green:139.1992:29;Douglas Lee:142.573:20;Irene Hughes:160.5078:33;Nicole Rogers:161.7632:34;Johnny Bell:163.5128:39;Anne Stewart:168.432:33;Lori Long:171.0264:40;Jane Robinson:174.6526:32;Ryan Carter:178.1368:28;Julie Allen:203.4726:149;Scott Howard:208.5822:197;Joyce Barnes:208.8666:167;Jose Price:209.5162:63;Linda Evans:219.0946:198;Beverly Campbell:225.5246:129;Sharon Cox:226.615:48;Martha Reed:230.0156:198;Susan Watson:238.5826:153;Donna Price:240.4528:126;Harry Roberts:242.5376:111;Eric Martin:255.5774:155;Fred Brown:255.6204:113;Tina Garcia:260.0168:130;Deborah Collins:262.4416:171;Brian Cooper:264.4392:116;Judy Garcia:270.361:175;Clarence Gray:272.5072:171;Anna Powell:279.6204:157;Joan Miller:286.6432:187;Sandra Wright:287.5482:177;Richard Ramirez:287.6044:171;Stephen Bailey:289.3802:129;Michelle Harris:291.113:59;Dorothy Bailey:299.75:81;Stephanie Ross:306.998:81;Sean Allen:318.4062:196;Arthur Edwards:324.0136:199;Linda Morgan:332.5964:66;Terry Alexander:336.6464:186;Martha Davis:338.8302:88;Mark Clark:343.098:56;Carol Adams:344.0436:145;Maria Gray:350.2654:134;Evelyn Patterson:362.2704:87;Keith Harris:364.9962:164;Eugene Carter:368.6526:73;Gary Ross:378.0014:89;Thomas Lee:384.917:73;Frank Russell:390.9276:54");
		PlayerPrefs.SetString("fakeResults7", "Jose Price:125.571725:31;Linda Morgan:127.462235:28;Deborah Collins:127.608605:39;Clarence Gray:128.051815:23;Nicole Rogers:128.653695:25;Sean Allen:138.516245:35;Richard Ramirez:140.61155:24;Johnny Bell:146.93744:25;Douglas Lee:153.22971:28;Anne Stewart:157.304085:28;Evelyn Patterson:168.135055:34;Keith Harris:170.38739:34;Sharon Cox:171.748795:34;Donna Price:179.355115:36;Fred Brown:181.557225:28;Scott Howard:181.63164:29;Sandra Wright:186.03668:34;Ryan Carter:186.289035:28;Eric Martin:186.94073:21;Maria Gray:193.803925:20;Joyce Barnes:197.835865:36;Dorothy Bailey:202.23004:186;Carol Adams:205.963295:47;Lori Long:206.585675:189;Joan Miller:208.50222:161;Terry Alexander:220.591685:157;Martha Reed:220.89365:76;Anna Powell:222.37662:195;Julie Allen:236.32728:77;Beverly Campbell:242.83931:104;Judy Garcia:258.97732:160;Frank Russell:263.912285:196;Brian Cooper:269.432935:182;Arthur Edwards:283.36371:136;Linda Evans:291.13895:60;Thomas Lee:297.397395:195;Stephanie Ross:298.057905:149;Mark Clark:299.435915:119;Gary Ross:305.6345:183;Harry Roberts:313.84229:71;Timothy Coleman:319.92341:130;John Green:323.963345:182;Susan Watson:330.38989:171;Eugene Carter:340.852475:173;Jane Robinson:349.452225:62;Tina Garcia:362.038815:118;Stephen Bailey:378.74365:170;Michelle Harris:380.5128:91;Martha Davis:402.84058:137;Irene Hughes:410.60311:141");
		PlayerPrefs.SetString("fakeResults8", "Eugene Carter:128.81631:37;Harry Roberts:130.85709:37;Judy Garcia:137.3568:38;Terry Alexander:141.99087:23;Douglas Lee:160.54773:37;Clarence Gray:163.14963:34;Scott Howard:169.56324:23;Donna Price:172.78485:39;Michelle Harris:180.72558:38;Thomas Lee:182.25165:30;Tina Garcia:188.65182:39;Martha Reed:190.00674:37;Fred Brown:201.84696:114;Anne Stewart:204.50283:123;Joyce Barnes:208.84773:51;Anna Powell:218.97582:103;Carol Adams:227.60073:76;Eric Martin:239.6268:151;Johnny Bell:248.1402:41;Jane Robinson:248.99007:135;Dorothy Bailey:261.51741:62;Gary Ross:263.2665:67;Richard Ramirez:264.93054:102;Deborah Collins:267.62652:99;Susan Watson:275.77053:166;Joan Miller:293.72637:182;Linda Evans:302.7255:146;John Green:306.90009:121;Julie Allen:310.51524:67;Sandra Wright:312.07281:178;Lori Long:315.51828:189;Stephen Bailey:316.19427:100;Timothy Coleman:325.85448:91;Stephanie Ross:328.58721:45;Ryan Carter:334.40463:52;Nicole Rogers:356.26647:104;Beverly Campbell:360.4335:194;Martha Davis:367.60416:90;Sharon Cox:371.26152:127;Keith Harris:372.54252:172;Sean Allen:376.58334:200;Linda Morgan:393.81111:102;Mark Clark:396.06798:197;Irene Hughes:402.35391:177;Jose Price:412.46562:168;Evelyn Patterson:414.91107:125;Frank Russell:415.51566:125;Maria Gray:418.69296:163;Brian Cooper:420.50715:84;Arthur Edwards:421.42926:46");
		PlayerPrefs.SetString("fakeResults9", "Frank Russell:136.62066:35;Clarence Gray:137.89864:35;Martha Reed:142.52876:33;Susan Watson:143.51458:29;Evelyn Patterson:148.01798:28;Sharon Cox:149.84904:28;Linda Evans:155.25862:40;Julie Allen:158.62792:40;Linda Morgan:159.35194:31;Joyce Barnes:164.14244:27;Anne Stewart:170.50572:35;Nicole Rogers:180.5914:39;Terry Alexander:183.40256:23;Sandra Wright:183.6461:20;Ryan Carter:185.81684:29;Gary Ross:190.25556:26;Beverly Campbell:192.7497:40;Sean Allen:214.49604:60;Anna Powell:214.63838:69;Michelle Harris:229.26706:160;Keith Harris:254.28766:141;Jose Price:271.43402:171;Fred Brown:271.4811:69;Jane Robinson:273.48926:142;Brian Cooper:279.72296:74;Donna Price:284.9451:183;Thomas Lee:298.72106:169;Martha Davis:310.80852:148;Dorothy Bailey:328.35132:92;Arthur Edwards:336.20796:151;Scott Howard:337.90504:198;John Green:339.88768:182;Joan Miller:341.68178:60;Richard Ramirez:349.35538:110;Lori Long:361.1905:130;Irene Hughes:364.5213:46;Stephen Bailey:374.5775:107;Mark Clark:379.87664:125;Eugene Carter:381.42456:196;Douglas Lee:383.92046:148;Timothy Coleman:386.47708:52;Stephanie Ross:386.62492:82;Maria Gray:396.64174:84;Deborah Collins:397.73514:87;Harry Roberts:405.39246:174;Carol Adams:410.81128:137;Tina Garcia:414.28728:98;Eric Martin:422.79578:152;Judy Garcia:434.8883:57;Johnny Bell:441.55628:142");
		PlayerPrefs.SetString("fakeResults10", "Scott Howard:141.28141:34;Carol Adams:142.97306:40;Fred Brown:145.23166:24;Evelyn Patterson:147.93025:31;Martha Reed:152.90239:20;Linda Evans:162.42071:39;Thomas Lee:173.31719:27;Susan Watson:180.29976:31;Stephen Bailey:186.56588:27;Stephanie Ross:204.0008:96;Harry Roberts:215.96678:176;Joan Miller:218.11843:119;Joyce Barnes:232.96056:75;Terry Alexander:248.67094:151;Clarence Gray:249.07965:159;Deborah Collins:257.68786:68;Timothy Coleman:263.6582:81;Frank Russell:275.20995:180;Sean Allen:280.71385:167;Mark Clark:284.40926:181;Arthur Edwards:298.75758:150;Julie Allen:299.59823:88;Keith Harris:299.71047:82;Eugene Carter:302.75659:154;Michelle Harris:308.40562:42;Douglas Lee:311.37032:55;Dorothy Bailey:314.47072:114;Maria Gray:315.82657:145;Martha Davis:321.54023:73;Anne Stewart:322.30797:130;Anna Powell:326.21383:101;Richard Ramirez:341.45409:102;Beverly Campbell:346.02074:143;Sharon Cox:347.75678:130;Gary Ross:352.61024:151;Brian Cooper:357.26245:172;Ryan Carter:357.38182:151;Eric Martin:359.25287:55;Lori Long:372.12091:117;Irene Hughes:372.82747:93;John Green:382.43917:51;Donna Price:424.45465:67;Johnny Bell:430.63406:76;Tina Garcia:434.46632:63;Jose Price:436.66144:87;Linda Morgan:437.76337:137;Sandra Wright:440.44287:41;Jane Robinson:442.71366:40;Nicole Rogers:446.44127:168;Judy Garcia:447.15381:57");
		PlayerPrefs.SetString("fakeResults11", "Tina Garcia:144.72336:37;Stephen Bailey:145.40592:35;Thomas Lee:148.14648:22;Evelyn Patterson:164.27136:31;Brian Cooper:171.95688:26;Terry Alexander:183.95976:20;Michelle Harris:199.69368:31;Maria Gray:199.8996:28;Keith Harris:200.3232:148;Eugene Carter:201.07944:114;Susan Watson:202.86552:41;Gary Ross:208.50024:59;Sean Allen:214.36656:186;Ryan Carter:214.97928:158;Martha Reed:226.52904:44;Joan Miller:237.91056:53;Frank Russell:244.9812:100;Clarence Gray:249.95424:147;Judy Garcia:251.26584:196;Anne Stewart:269.01528:51;Donna Price:272.72328:186;Scott Howard:275.514:40;John Green:288.01752:175;Linda Morgan:295.32096:153;Fred Brown:302.08776:134;Deborah Collins:309.18792:162;Harry Roberts:310.03296:75;Martha Davis:315.45576:176;Anna Powell:327.00216:180;Irene Hughes:327.87912:153;Lori Long:338.83488:166;Julie Allen:355.91832:103;Jane Robinson:360.64512:128;Joyce Barnes:364.44216:148;Beverly Campbell:371.13144:81;Johnny Bell:371.7504:104;Arthur Edwards:375.52248:67;Eric Martin:376.22568:178;Nicole Rogers:383.28696:125;Linda Evans:387.92952:178;Dorothy Bailey:401.41872:95;Richard Ramirez:408.4476:113;Timothy Coleman:418.07496:120;Carol Adams:422.13768:126;Douglas Lee:424.9968:146;Sandra Wright:428.34024:45;Sharon Cox:431.68704:141;Stephanie Ross:432.80424:191;Jose Price:446.46456:130;Mark Clark:454.42272:199");
		PlayerPrefs.SetString("fakeResults12", "Judy Garcia:168.5585:38;Stephanie Ross:180.96825:34;Thomas Lee:187.64975:35;Keith Harris:188.98675:36;Nicole Rogers:192.983:40;Maria Gray:199.7085:37;Martha Davis:219.191:192;Carol Adams:235.741:121;Arthur Edwards:236.4:125;Richard Ramirez:255.94125:62;Anna Powell:258.30325:44;Sharon Cox:265.637:153;Fred Brown:268.875:57;Irene Hughes:270.074:92;Julie Allen:288.2725:67;Scott Howard:291.14925:142;Beverly Campbell:302.692:104;Jane Robinson:305.65325:193;Donna Price:307.17275:69;Lori Long:308.812:130;Jose Price:308.91625:172;Stephen Bailey:311.3595:127;Ryan Carter:317.7525:153;Joyce Barnes:321.4675:153;Gary Ross:327.58475:55;Linda Evans:329.3975:74;Deborah Collins:331.94875:170;Timothy Coleman:336.3345:60;Douglas Lee:351.67925:117;Anne Stewart:356.42525:197;Eugene Carter:368.9155:66;Eric Martin:370.53025:55;Brian Cooper:380.3015:189;Johnny Bell:381.91075:93;Evelyn Patterson:389.24825:97;Susan Watson:400.0775:191;Michelle Harris:404.155:53;Joan Miller:404.55075:41;Dorothy Bailey:414.232:65;Martha Reed:417.19325:44;Terry Alexander:436.3865:75;Linda Morgan:453.124:89;Clarence Gray:454.47025:111;John Green:458.851:40;Sandra Wright:474.60725:102;Sean Allen:475.73325:54;Tina Garcia:477.012:198;Harry Roberts:482.091:187;Mark Clark:485.209:126;Frank Russell:499.509:185");
		// fakeResults0 through fakeResults13 are the fourteen keys given filled lists. The keys
		// after them are handled separately below.
		PlayerPrefs.SetString("fakeResults13", "Anna Powell:216.940485:47;Joyce Barnes:224.408925:74;Clarence Gray:232.098705:48;Stephen Bailey:234.723675:71;Keith Harris:244.23033:61;Frank Russell:244.825245:49;Martha Davis:252.1134:80;Jose Price:283.111455:49;John Green:288.202785:49;Beverly Campbell:288.359355:45;Timothy Coleman:303.565005:171;Donna Price:304.63932:129;Tina Garcia:307.738845:159;Mark Clark:333.77154:153;Gary Ross:334.0857:187;Lori Long:349.449195:146;Susan Watson:352.103745:194;Eric Martin:379.98978:166;Harry Roberts:392.71122:141;Carol Adams:405.55863:139;Julie Allen:415.15428:191;Thomas Lee:420.87699:160;Joan Miller:437.354835:158;Scott Howard:438.608415:146;Sandra Wright:459.10098:180;Deborah Collins:459.21777:141;Fred Brown:461.79378:177;Evelyn Patterson:471.75459:156;Dorothy Bailey:471.975165:132;Linda Morgan:480.31545:166;Michelle Harris:493.02312:120;Johnny Bell:497.72583:134;Judy Garcia:510.14943:157;Richard Ramirez:514.18302:123;Sean Allen:518.027655:171;Stephanie Ross:553.400235:199;Nicole Rogers:563.697135:137;Eugene Carter:569.853855:173;Maria Gray:571.32495:151;Douglas Lee:592.592715:156;Terry Alexander:596.89176:164;Arthur Edwards:606.904335:191;Sharon Cox:606.97242:169;Linda Evans:609.626205:159;Brian Cooper:620.056725:166;Ryan Carter:620.602425:168;Martha Reed:622.417005:138;Irene Hughes:624.850215:186;Anne Stewart:627.501705:176;Jane Robinson:636.36117:160");
		// fakeResults14 through fakeResults35 are reset to an empty string on every Start. This
		// replaces whatever those twenty-two keys held before.
		PlayerPrefs.SetString("fakeResults14", string.Empty);
		PlayerPrefs.SetString("fakeResults15", string.Empty);
		PlayerPrefs.SetString("fakeResults16", string.Empty);
		PlayerPrefs.SetString("fakeResults17", string.Empty);
		PlayerPrefs.SetString("fakeResults18", string.Empty);
		PlayerPrefs.SetString("fakeResults19", string.Empty);
		PlayerPrefs.SetString("fakeResults20", string.Empty);
		PlayerPrefs.SetString("fakeResults21", string.Empty);
		PlayerPrefs.SetString("fakeResults22", string.Empty);
		PlayerPrefs.SetString("fakeResults23", string.Empty);
		PlayerPrefs.SetString("fakeResults24", string.Empty);
		PlayerPrefs.SetString("fakeResults25", string.Empty);
		PlayerPrefs.SetString("fakeResults26", string.Empty);
		PlayerPrefs.SetString("fakeResults27", string.Empty);
		PlayerPrefs.SetString("fakeResults28", string.Empty);
		PlayerPrefs.SetString("fakeResults29", string.Empty);
		PlayerPrefs.SetString("fakeResults30", string.Empty);
		PlayerPrefs.SetString("fakeResults31", string.Empty);
		PlayerPrefs.SetString("fakeResults32", string.Empty);
		PlayerPrefs.SetString("fakeResults33", string.Empty);
		PlayerPrefs.SetString("fakeResults34", string.Empty);
		PlayerPrefs.SetString("fakeResults35", string.Empty);

		// The list size starts at 50 and is kept once stored. The season starts at 0 the same way.
		if (!PlayerPrefs.HasKey ("listSize"))
			PlayerPrefs.SetInt("listSize", 50);
		if (!PlayerPrefs.HasKey ("season"))
			PlayerPrefs.SetInt("season", 0);
	}

	//LockScript: the three top points touched at once open every difficulty grade
	void OpenLock () {
		// Setting all four flags to 1 makes CheckHighestRank return the MASTER text from then on.
		// Update shows it on the next frame.
		PlayerPrefs.SetInt ("mediumLevel", 1);
		PlayerPrefs.SetInt ("proLevel", 1);
		PlayerPrefs.SetInt ("proplusLevel", 1);
		PlayerPrefs.SetInt ("masterLevel", 1);
	}

	/// <summary>
	/// Rebuilding the label every frame picks up changes to the level flags, for example from
	/// OpenLock, without reloading the scene. It also runs a full PlayerPrefs lookup chain on each
	/// frame.
	/// </summary>
	void Update () {
		// This repeats the lookup and string building from Awake. The label is therefore rewritten
		// even when Awake left it unset.
		string rank = CheckHighestRank();
		Username.text = PlayerPrefs.GetString("Username") + "  (" + rank + ")";

		//Check if pressed back button on Android
		if (Input.GetKeyDown (KeyCode.Escape)) 
			Application.Quit();	
	}
}
