/*
 * Central MonoBehaviour that drives shared game state kept in AF.User.user: money, missions,
 * staff, storage, materials and recipe unlocks. Start sets up the message log, spawns the pet,
 * resumes the saved tutorial step, reconciles mission flags and generates two random orders stored
 * in PlayerPrefs. Update shows the newest log line and watches a key sequence.
 * ReceiveMissionReword finishes a mission: it opens follow-ups, takes the requirement parsed from
 * an '@'-separated code string, grants each reward code, shows a summary, then may restart idle
 * craft tables and autosave. ResetCraftTables fills CTCs, which CheckImprove and ShareCraftEXP
 * then scan.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Random = UnityEngine.Random;


/// <summary>
/// Nearly every method here reads or writes the global AF.User.user record, so calls change saved
/// progress directly.
/// </summary>
public class MainControl : MonoBehaviour
{
    //UI
    public GameObject Overall_UI;
    /// <summary>
    /// Message log shown in AF.UI_s.Info. It runs parallel to Info_color by index, and
    /// PutStringintoInfo caps it at 20 entries.
    /// </summary>
    List<string> Infos;
    List<Color> Info_color;
    public GameObject Boss;
    public TutorUI Tutor;
    public NPCmoveInAndTalk NPC;
    //Material
    public GameObject Pet;
    //achievement
    public Achievement Achieve;
    /// <summary>
    /// OnApplicationQuit checks this flag. It stays false until ApplicationQuit is called, so
    /// ordinary quit requests are cancelled and the Quit panel is shown instead.
    /// </summary>
    public bool AllowQuiting;
    public GameObject Quit;
    public bool OnRightButtonDrag;
    /// <summary>
    /// Set true in Start when the dragon achievement exists, or in Update after the full KC key
    /// sequence if that achievement exists.
    /// </summary>
    public bool AdvantureAuto;
    public int currentspeed;
    /// <summary>
    /// Holds one entry per CraftItem object and is rebuilt by ResetCraftTables. CheckImprove and
    /// ShareCraftEXP only see tables present at the last rebuild.
    /// </summary>
    public List<CraftTableClass> CTCs = new List<CraftTableClass>();
    void Start()
    {
        // KCint and both log lists are initialised before RenewInfo, which appends to Infos and
        // needs the lists to exist.
        KCint = 0;
        AllowQuiting = false;
        Infos = new List<string>();
        Info_color = new List<Color>();
        RenewInfo(AF.MC.GetString(90));
        AF.UI_s.money.text = getmoney().ToString();
        CreatePet();
        AF.UI_s.Tutor_UI.SetActive(false);
        RollEvent();
        //隨機一般任務產生
        ResetRandomMission();
        //隨機贊助任務產生
        ResetRandomMission2();

        //全成就解除
        if (PlatFormPointer.pf._platform == PlatFormSwitch.platform.ios)
        {
            // On the iOS platform, every flag already true in the saved achievement array goes to
            // UnlockAchievement again, so Achieve.GetNewAchievement runs once per stored
            // achievement at each start.
            for (int ii = 0; ii < AF.User.user.achievement.Length; ii++)
            {
                if (AF.User.user.achievement[ii] == true)
                {
                    UnlockAchievement(ii);
                }
            }
        }
        // Here AdvantureAuto depends on the dragon achievement alone; the key sequence in Update
        // is a second way to switch it on later in the session.
        if (Achieve.GetDragonAchievement())
        {
            AdvantureAuto = true;
        }
        else { AdvantureAuto = false; }
    }
    /// <summary>
    /// Starts the timed bubble sequence from step a through b inclusive. StopShowingTutor cancels
    /// it, along with every other coroutine on this component.
    /// </summary>
    public void ShowTutorial(int a, int b)
    {
        StartCoroutine(ShowTutorialIE(a, b));
    }
    IEnumerator ShowTutorialIE(int a, int b)
    {
        // Sequences starting at 7 or ending at 34 show each bubble first and then pause 3 seconds;
        // others wait 5 seconds before each bubble. For (33, 34): bubble 33, 3 s, bubble 34, 3 s,
        // then the tutorial is set to 99.
        for (int i = a; i <= b; i++)
        {
            if (a == 7 || b == 34)
            {
                AF.MC.SetTutorUI(i);
                yield return new WaitForSeconds(3f);
            }
            else
            {
                yield return new WaitForSeconds(5f);
                AF.MC.SetTutorUI(i);
            }
        }
        // Reaching the end of the final sequence stores 99, which RollEvent handles in its closing
        // else branch by hiding the bubble.
        if (b == 34)
        {
            AF.User.user.tutorial = 99;
        }
    }
    /// <summary>
    /// Maps the saved tutorial step to a tutorial panel index and bubble id, then patches mission
    /// and unlock flags that depend on each other. Mission values follow ReceiveMissionReword: 0
    /// not opened, 1 opened, 2 reward received.
    /// </summary>
    void RollEvent()
    {
        int totalTask = AF.User.user.tutorial;

        // At step 0 with money above zero, the game goes straight to bubble 2. With no money,
        // mission 0 is set to 2 and event 0 fires if it was 0 or 1. Above 2 the event fires with
        // no state change, and at exactly 2 nothing happens.
        if (totalTask == 0)
        {

            if (AF.MC.getmoney() > 0)
            {
                AF.UI_s.tutorial(0);
                SetTutorUI(2);
                return;
            }
            else
            {
                if (AF.User.user.Mission[0] <= 1)
                {
                    AF.User.user.Mission[0] = 2;
                    AF.EC.Act(0);
                }
                else if (AF.User.user.Mission[0] == 2)
                {
                }
                else
                {
                    AF.EC.Act(0);
                }

                AF.UI_s.tutorial(0);
            }

        }
        else if (totalTask == 1)
        {
            AF.UI_s.tutorial(0);
            SetTutorUI(2);
        }
        else if (totalTask == 2)
        {
            AF.UI_s.tutorial(1);
            SetTutorUI(3);
        }
        else if (totalTask == 3)
        {
            AF.UI_s.tutorial(2);
            SetTutorUI(5);
        }
        else if (totalTask == 4)
        {
            AF.UI_s.tutorial(3);
            SetTutorUI(11);
            SetTutorUI(10);
        }
        else if (totalTask == 5)
        {
            AF.UI_s.tutorial(0);
            SetTutorUI(12);
        }
        else if (totalTask == 6)
        {

            AF.UI_s.tutorial(4);

            SetTutorUI(13);
        }
        else if (totalTask == 7 || totalTask == 8)
        {
            AF.UI_s.tutorial(1);
            SetTutorUI(15);
        }
        else if (totalTask == 9)
        {
            AF.UI_s.tutorial(5);
            SetTutorUI(23);
        }
        else if (totalTask == 10)
        {
            AF.UI_s.tutorial(3);
            SetTutorUI(32);
        }
        else if (totalTask == 11)
        {
            // Step 11 starts the closing sequence and writes 99 at once, so a restart during the
            // sequence takes the else branch instead of replaying it.
            ShowTutorial(33, 34);
            AF.User.user.tutorial = 99;
        }
        else
        {

            // Any other value hides the bubble, including 99 and the 100 written when mission 10
            // is rewarded.
            CloseTutorUI();
        }
        //任務特殊狀況轉跳
        if (AF.User.user.Mission[4] == 2 && AF.User.user.Mission[286] <= 1)
        {
            // Mission 4 done opens 286, and mission 5 done opens 295, while those are still 0 or
            // 1. These checks repeat on every start.
            AF.User.user.Mission[286] = 1;
        }
        if (AF.User.user.Mission[5] == 2 && AF.User.user.Mission[295] <= 1)
        {
            AF.User.user.Mission[295] = 1;
        }
        // Adventure 32 is created only while its slot is still null, because UnlockAdvanture would
        // otherwise overwrite existing progress with zeros.
        if (AF.User.user.Mission[17] == 2 && AF.User.user.Advanture[32] == null)
        {
            UnlockAdvanture(32);
        }
        // Owning recipe 687 always also unlocks recipe 688.
        if (AF.User.user.CraftAvailable[687])
        {
            AF.MC.SetGearCraftAvailable(688);
        }
        // Mission 76 needs both 75 and 8 done. ReceiveMissionReword repeats this three-way check
        // for the case where either of them finishes later.
        if (AF.User.user.Mission[75] == 2 && AF.User.user.Mission[8] == 2 && AF.User.user.Mission[76] == 0)
        {
            AF.User.user.Mission[76] = 1;
        }
    }
    public int getmoney()
    {
        return AF.User.user.money;
    }
    /// <summary>
    /// Negative totals clamp to 0, so 50 - 80 stores 0 rather than debt. The label and the
    /// achievement money stat both get the clamped value.
    /// </summary>
    public void setmoney(int value)
    {
        if (value < 0)
        {
            value = 0;
        }
        AF.User.user.money = value;
        AF.UI_s.money.text = AF.User.user.money.ToString();
        AF.ach.SetStatMoney(value);
    }
    void Update()
    {
        if (Pet != null)
        {
            // Shop button 25 follows the pet every frame, 8 units below it.
            AF.UI_s.ShopItemButtons[25].transform.position = Pet.transform.position - new Vector3(0, 8, 0);
        }
        // Returning here also skips the key-sequence check below until the log has an entry; Start
        // always adds one.
        if (Infos.Count == 0)
        {
            return;
        }
        // Only the newest message and its colour are displayed; older entries remain in the list.
        AF.UI_s.Info.text = Infos[Infos.Count - 1];
        AF.UI_s.Info.color = Info_color[Info_color.Count - 1];
        // KC is the expected key sequence set on the component, and KCint counts how many of its
        // keys have matched so far. A wrong key is not counted and does not reset progress. KC
        // needs at least ten entries for this indexing.
        if (KCint < 10)
        {
            if (Input.GetKeyDown(KC[KCint]))
            {
                KCint++;
                // On the tenth match the sound plays and auto-adventure turns on only with the
                // dragon achievement. KCint stays at 10, so matching pauses until a timer clears
                // it.
                if (KCint == 10)
                {
                    if (Achieve.GetDragonAchievement())
                    {
                        PlayAudio(AF.item.AudioShop[4].GetComponent<AudioSource>());
                        AdvantureAuto = true;
                    }
                }
                // Every matched key starts its own reset timer. The first key's timer clears KCint
                // five seconds later, so all ten keys must be entered within that window.
                StartCoroutine(KCtimer());
            }
        }
    }
    public List<KeyCode> KC = new List<KeyCode>();
    int KCint;
    private IEnumerator KCtimer()
    {
        // WaitForSeconds runs on scaled time, so waiting 5 × timeScale comes to about five real
        // seconds whenever timeScale is above zero.
        yield return new WaitForSeconds(5f * Time.timeScale);
        KCint = 0;
    }
    /// <summary>
    /// Opens the shared message panel and fills its title, body and button texts. Mission rewards
    /// use it for their summary.
    /// </summary>
    public void ShowOverallUI(string title, string main, string button)
    {
        Overall_UI.SetActive(true);
        Overall_UI.GetComponent<UI_overall>().title.text = title;
        Overall_UI.GetComponent<UI_overall>().main.text = main;
        Overall_UI.GetComponent<UI_overall>().button.text = button;
    }
    /// <summary>
    /// Marks a gear recipe craftable and, only on first unlock, sets its code slot from "0" to "1".
    /// The slot row comes from GetGearType and the index from column 0 of the gear's table row.
    /// Unlike NewReceiptAvailable, this does not create a missing row list.
    /// </summary>
    public void SetGearCraftAvailable(int gearID)
    {
        if (!AF.User.user.CraftAvailable[gearID])
        {
            AF.User.user.CraftAvailable[gearID] = true;
            if (AF.User.user.CraftGearCodeAvailable[GetGearType(gearID)][int.Parse(AF.Sys.Gear()[gearID][0])] == 0.ToString())
            {
                AF.User.user.CraftGearCodeAvailable[GetGearType(gearID)][int.Parse(AF.Sys.Gear()[gearID][0])] = 1.ToString();
            }
        }
    }
    /// <summary>
    /// Language rows are indexed by string ID and columns by AF.LanguageSetting. Any exception,
    /// such as an ID or column outside the table, returns the fixed fallback text.
    /// </summary>
    public string GetString(int ID)
    {
        try
        {
            return AF.Sys.Language()[ID][AF.LanguageSetting];
        }
        catch
        {
            return "data read failed";
        }
    }
    public void RenewInfo(string text)
    {
        // The default log colour is RGB (53, 65, 73) on a 0–255 scale.
        PutStringintoInfo(text, new Color(0.2078431f, 0.254902f, 0.2862745f));
    }
    public void RenewInfoColor(string text, Color Col)
    {
        PutStringintoInfo(text, Col);
    }
    /// <summary>
    /// Keeps a rolling window of the 20 newest messages. Below 20 it appends; at 20 it shifts
    /// entries 1..19 down one slot, drops the oldest and writes the new text into slot 19. Both
    /// lists move together so their indexes stay paired.
    /// </summary>
    void PutStringintoInfo(string text, Color col)
    {
        if (Infos.Count < 20)
        {
            Infos.Add(text);
            Info_color.Add(col);
        }
        else
        {
            for (int ii = 0; ii < 19; ii++)
            {
                Infos[ii] = Infos[ii + 1];
                Info_color[ii] = Info_color[ii + 1];
            }
            Infos[19] = text;
            Info_color[19] = col;
        }
    }
    /// <summary>
    /// Replaces the adventure slot with a fresh list of 22 "0" strings (1 + 14 + 5 + 2), discarding
    /// whatever progress the slot held.
    /// </summary>
    public void UnlockAdvanture(int AdvID)
    {
        List<string> NewAdv = new List<string>();
        NewAdv.Add((0).ToString());

        for (int i = 0; i < 14; i++)
        {
            NewAdv.Add((0).ToString());
        }
        for (int i = 0; i < 5; i++)
        {
            NewAdv.Add((0).ToString());
        }
        for (int i = 0; i < 2; i++)
        {
            NewAdv.Add((0).ToString());
        }
        AF.User.user.Advanture[AdvID] = NewAdv;
    }
    /// <summary>
    /// Column 18 of a staff record is a counter that each call raises by one up to 5; calls at 5
    /// change nothing. PutNewStuffIntoGame starts new staff at 2.
    /// </summary>
    public void UnlockStuffSkill(int staffID)
    {
        int ready = int.Parse(AF.User.user.Stuff[staffID][18]);
        if (ready < 5)
        {
            ready++;
            AF.User.user.Stuff[staffID][18] = ready.ToString();
        }
    }
    /// <summary>
    /// Spawns the prefab for the saved PetID at the origin and records the id on the UI. Update
    /// then tracks the returned instance.
    /// </summary>
    public void CreatePet()
    {
        int curPetID = AF.User.user.PetID;
        AF.UI_s.petID = curPetID;
        Pet = Instantiate(AF.item.Pets_prefab[curPetID], Vector3.zero, Quaternion.identity);
    }
    /// <summary>
    /// MissionID -1 and -2 are the two random orders held in PlayerPrefs, and other values index
    /// the mission table. Work runs in a fixed order: achievement check, state flags, follow-up
    /// missions, requirement payment, rewards, summary panel, tutorial hooks, auto repair, then
    /// autosave.
    /// </summary>
    public void ReceiveMissionReword(int MissionID)
    {//任務達成領獎
        CheckMissionAchievement(MissionID);
        // Mission 0 is never set to 2 here. Negative ids skip both this step and the follow-up
        // block, since they have no table row.
        if (MissionID > 0)
        {
            AF.User.user.Mission[MissionID] = 2;
        }
        //獲得的任務清除後可產生的檢查

        if (MissionID >= 0 && AF.Sys.Mission()[MissionID] != null)
        {
            // Column 11 lists missions to open, joined by '@'. Each code loses its first character
            // before parsing, so a one-letter prefix plus "12" yields 12. Only missions still at 0
            // move to 1, and 76 opens only when 75 and 8 are both done.
            if (!string.IsNullOrEmpty(AF.Sys.Mission()[MissionID][11]))
            {
                string[] missionCodes = AF.Sys.Mission()[MissionID][11].Split('@');
                for (int ii = 0; ii < missionCodes.Length; ii++)
                {
                    int misID = int.Parse(missionCodes[ii].Remove(0, 1));
                    if (misID == 76)
                    {

                        if (AF.User.user.Mission[75] == 2 && AF.User.user.Mission[8] == 2 && AF.User.user.Mission[76] == 0)
                        {
                            AF.User.user.Mission[76] = 1;
                        }
                    }
                    else if (AF.User.user.Mission[misID] == 0)
                    {
                        AF.User.user.Mission[misID] = 1;
                    }

                }
            }
            // Column 12 uses the same code format but marks each listed mission as done outright,
            // whatever state it had.
            if (!string.IsNullOrEmpty(AF.Sys.Mission()[MissionID][12]))
            {
                string[] missionCodes = AF.Sys.Mission()[MissionID][12].Split('@');
                for (int ii = 0; ii < missionCodes.Length; ii++)
                {
                    int misID = int.Parse(missionCodes[ii].Remove(0, 1));
                    AF.User.user.Mission[misID] = 2;
                }
            }
        }


        //使用任務完成需求檢查為何種需求 - 錢還是材料還是物品
        string[] reqstr;
        // Random orders read the requirement strings written by ResetRandomMission and
        // ResetRandomMission2; table missions read column 9.
        if (MissionID == -1)
        {
            reqstr = PlayerPrefs.GetString("RMRequirement").Split('@');
        }
        else if (MissionID == -2)
        {
            reqstr = PlayerPrefs.GetString("RMRequirement2").Split('@');
        }
        else
        {
            reqstr = AF.Sys.Mission()[MissionID][9].Split('@');
        }
        //檢查任務首要達成條件
        char[] firstrequirement = reqstr[0].ToCharArray();
        //檢查為零即為沒任務需求
        if (firstrequirement[0] != 'Z' && firstrequirement[0] != 'S')
        {
            // The first code's letter picks the cost: C pays money, G consumes material, W removes
            // stored items, and Z or S take nothing. The first code must not be empty.
            if (firstrequirement[0] == 'C')
            {
                // For example, "C500" deducts 500 through setmoney, which clamps the result at 0.
                int deletemoney = int.Parse(reqstr[0].Remove(0, 1));
                setmoney(getmoney() - deletemoney);
            }
            else if (firstrequirement[0] == 'G')
            {//消耗材料
                int deleteitem;
                int deleteamount;
                // For example, "G7@N3" takes 3 of material 7; the second code also has its first
                // character dropped before parsing.
                deleteitem = int.Parse(reqstr[0].Remove(0, 1));
                deleteamount = int.Parse(reqstr[1].Remove(0, 1));
                AF.User.user.Material[deleteitem] -= deleteamount;
            }
            else if (firstrequirement[0] == 'W')
            {
                // W format: item id in the first code, count in the second, optional filters after
                // that. "W351@N1@M3" asks for one stored item whose column 0 is 351 and column 5
                // is 3.
                int deleteitem = int.Parse(reqstr[0].Remove(0, 1));
                int deleteamount = int.Parse(reqstr[1].Remove(0, 1));
                List<int> LookForIt = new List<int>();
                //在倉庫查找物品
                for (int ii = 0; ii < AF.User.user.Storage.Count; ii++)
                {
                    if (int.Parse(AF.User.user.Storage[ii][0]) == deleteitem)
                    {
                        // Mission 1 counts matches without recording them in LookForIt, so its
                        // loop stops at the count but no stored item is removed.
                        if (MissionID == 1)
                        {
                            deleteamount--;
                        }
                        else if (reqstr.Length == 2)
                        {
                            // With only the id and count codes, any stored item with the matching
                            // id qualifies.
                            deleteamount--;
                            LookForIt.Add(ii);
                        }
                        else
                        {
                            bool ok = true;
                            for (int mm = 2; mm < reqstr.Length; mm++)
                            {
                                char[] mmclass = reqstr[mm].ToCharArray();
                                if (mmclass[0] == 'M')
                                {
                                    int targetmate = int.Parse(reqstr[mm].Remove(0, 1));
                                    if (int.Parse(AF.User.user.Storage[ii][5]) != targetmate)
                                    {
                                        ok = false;
                                    }
                                }
                                else if (mmclass[0] == 'A')
                                {
                                    int targetatk = int.Parse(reqstr[mm].Remove(0, 1));
                                    if (int.Parse(AF.User.user.Storage[ii][4]) < targetatk)
                                    {
                                        ok = false;
                                    }
                                }
                                else if (mmclass[0] == 'I')
                                {
                                    int targetint = int.Parse(reqstr[mm].Remove(0, 1));
                                    if (int.Parse(AF.User.user.Storage[ii][7]) < targetint)
                                    {
                                        ok = false;
                                    }
                                }
                            }
                            if (ok)
                            {
                                deleteamount--;
                                LookForIt.Add(ii);
                            }

                        }
                        // The scan stops once the requested count is collected. If storage holds
                        // fewer matches, all the ones found are still removed.
                        if (deleteamount <= 0)
                        {
                            break;
                        }
                    }
                }
                // Indexes were recorded in ascending order and RemoveAt shifts later items, so
                // removal runs from the highest index down to keep the rest valid.
                for (int ii = LookForIt.Count - 1; ii >= 0; ii--)
                {
                    AF.User.user.Storage.RemoveAt(LookForIt[ii]);
                }
                // Storage shrank, so the storage UI and every chest's full marker are refreshed.
                AF.UI_s.NewSpaceMadeInStorage();
                AF.MC.CheckChestIsFull();
            }
        }


        //使用任務完成獎勵檢查為何種獎勵 - 錢還是材料還是物品
        string[] rewstr;
        // Random orders read RMPrice or RMPrice2 and table missions read column 13. Codes are
        // joined by '@' and granted in order, and totalString gathers one line per reward for the
        // summary.
        if (MissionID == -1)
        {
            rewstr = PlayerPrefs.GetString("RMPrice").Split('@');
        }
        else if (MissionID == -2)
        {
            rewstr = PlayerPrefs.GetString("RMPrice2").Split('@');
        }
        else
        {
            rewstr = AF.Sys.Mission()[MissionID][13].Split('@');
        }
        string totalString = null;
        bool hasstuff = false;
        for (int ii = 0; ii < rewstr.Length; ii++)
        {
            char[] firstrew = rewstr[ii].ToCharArray();
            if (firstrew[0] == 'C')
            {
                if (totalString != null)
                {
                    totalString += "\n";
                }
                // For example, "C300" adds 300 money and lists "300" followed by string 370.
                int addmoney = int.Parse(rewstr[ii].Remove(0, 1));
                setmoney(getmoney() + addmoney);
                totalString = totalString + addmoney.ToString() + " " + AF.MC.GetString(370);
            }
            else if (firstrew[0] == 'G')
            {
                if (totalString != null)
                {
                    totalString += "\n";
                }
                // Material rewards put '^' between id and amount: "G12^5" adds 5 to material 12
                // and lists row 12's name from the gear table in the current language.
                string[] materialReward = rewstr[ii].Split('^');
                int addmaterial_id = int.Parse(materialReward[0].Remove(0, 1));
                int addmaterial_amount = int.Parse(materialReward[1]);
                AF.User.user.Material[addmaterial_id] += addmaterial_amount;
                totalString = totalString + AF.Sys.Gear()[addmaterial_id][1 + AF.LanguageSetting] + " x " + addmaterial_amount.ToString();
            }
            else if (firstrew[0] == 'I')
            {

                if (totalString != null) { totalString += "\n"; }
                int misstaffID = int.Parse(AF.Sys.Mission()[MissionID][0]);
                UnlockStuffSkill(misstaffID);
                if (AF.LanguageSetting == 0)
                {
                    totalString = totalString + AF.User.user.Stuff[misstaffID][0] + " " + AF.MC.GetString(186);
                }
                else
                {
                    totalString = totalString + AF.User.user.Stuff[misstaffID][0] + AF.MC.GetString(186);
                }
            }
            else if (firstrew[0] == 'R')
            {
                if (totalString != null)
                {
                    totalString += "\n";
                }
                int addgear = int.Parse(rewstr[ii].Remove(0, 1));
                // R unlocks the recipe for the given gear id through NewReceiptAvailable and lists
                // it with string 269.
                NewReceiptAvailable(addgear);
                totalString = totalString + AF.Sys.Gear()[addgear][1 + AF.LanguageSetting] + AF.MC.GetString(269);
            }
            else if (firstrew[0] == 'D')
            {
                if (totalString != null)
                {
                    totalString += "\n";
                }
                int addlock = int.Parse(rewstr[ii].Remove(0, 1));
                // D overwrites decorationlock with the given value rather than adding to it.
                AF.User.user.decorationlock = addlock;
                totalString += AF.MC.GetString(285);
            }
            else if (firstrew[0] == 'S')
            {
                // S adds a staff member without writing a line. After the loop a single notice
                // with string 178 is appended, however many staff were added.
                int NewStuffID = int.Parse(rewstr[ii].Remove(0, 1));
                PutNewStuffIntoGame(NewStuffID);
                hasstuff = true;

            }
            else if (firstrew[0] == 'A')
            {//解鎖新冒險
                int advID = int.Parse(rewstr[ii].Remove(0, 1));
                UnlockAdvanture(advID);
                if (totalString != null) { totalString += "\n"; }
                // The adventure label comes from id % 4: remainders 0 and 1 get a green tag and 2
                // and 3 a red one, using string 35 + remainder. Ids from 32 up use red string 350
                // instead. For id 6: 6 % 4 = 2, giving a red tag with string 37.
                int advEnv = advID % 4;
                string envName = null;
                if (advEnv <= 1)
                {
                    envName = "<color=#00ff00ff>[" + AF.MC.GetString(35 + advEnv) + "]</color>";
                }
                else
                {
                    envName = "<color=#ff0000ff>[" + AF.MC.GetString(35 + advEnv) + "]</color>";
                }
                if (advID >= 32)
                {
                    envName = "<color=#ff0000ff>[" + AF.MC.GetString(350) + "]</color>";
                }
                totalString = totalString + AF.MC.GetString(182) + "<color=#00ff00ff>" + AF.Sys.Adv()[advID][AF.LanguageSetting] + "</color>" + envName;
            }
        }
        if (hasstuff)
        {
            if (totalString != null) { totalString += "\n"; }
            totalString = totalString + "<color=#ff0000ff>" + AF.MC.GetString(178) + "</color>";
        }
        //显示所得奖励
        if (MissionID == 10)
        {
            // Mission 10 shows a fixed message instead of the reward list and stores tutorial 100,
            // which RollEvent later handles in its closing branch.
            ShowOverallUI(AF.MC.GetString(270), AF.MC.GetString(271), AF.MC.GetString(74));
            AF.User.user.tutorial = 100;
        }
        else
        {
            ShowOverallUI(AF.MC.GetString(179), totalString, AF.MC.GetString(74));
        }

        if (MissionID == 0)
        {
            // Missions 0, 1 and 2 move the tutorial forward to a set bubble and panel.
            AF.UI_s.tutorial(0);
            SetTutorUI(0);

        }
        else if (MissionID == 1)
        {
            AF.User.user.tutorial = 5;
            AF.UI_s.tutorial(0);
            SetTutorUI(12);
        }
        else if (MissionID == 2)
        {
            // Mission 2 sets the step to 11, then cancels every coroutine on this component,
            // including any KC reset timer. It then starts the 33–34 sequence, which writes 99
            // when it ends.
            AF.User.user.tutorial = 11;
            AF.UI_s.tutorial(6);
            StopShowingTutor();
            ShowTutorial(33, 34);
        }
        //自動修理
        string switchon = AF.User.user.CraftList[10][12];
        // When column 12 of CraftList row 10 is "1", every CraftItem that is not crafting and has
        // Auto at 0 or above is restarted.
        if (switchon == 1.ToString())
        {
            GameObject[] _CIs = GameObject.FindGameObjectsWithTag("CraftItem");
            for (int ii = 0; ii < _CIs.Length; ii++)
            {
                GameObject target = _CIs[ii];
                if (!target.GetComponent<CraftControl>().crafting && target.GetComponent<CraftControl>().Auto >= 0)
                {
                    target.GetComponent<CraftControl>().StartWorking();
                }
            }
        }

        // Autosave runs only when the "autosave" preference is 1; a missing key reads as 0.
        if (PlayerPrefs.GetInt("autosave") == 1)
        {
            StartCoroutine(Autosave());
        }
    }
    /// <summary>
    /// Shows the save indicator for 0.2 s, skips SaveAll if AF.User is already saving, and hides
    /// the indicator either way.
    /// </summary>
    IEnumerator Autosave()
    {
        AF.UI_s.Save.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        if(AF.User.saving == false)
        { AF.User.SaveAll(); }
        AF.UI_s.Save.SetActive(false);
    }
    /// <summary>
    /// Only acts when the staff slot is still null; an existing staff member is neither rebuilt nor
    /// placed. The 19-field record holds the localized name, then six values from columns 5–10 each
    /// followed by "0", five "999" entries, and "2" in field 18. The new staff member then goes to
    /// the first open shop slot.
    /// </summary>
    public void PutNewStuffIntoGame(int staffID)
    {
        int WhatCodeItIs = 0;
        int WhatIDItIs = 0;
        List<string> Readc = AF.Sys.ReadLineNew(staffID, AF.Sys.Staff());
        if (AF.User.user.Stuff[staffID] == null)
        {
            AF.User.user.Stuff[staffID] = new List<string>(
                new string[]{
                    Readc[1 + AF.LanguageSetting]    ,
                    Readc[5]                         ,
                    (0).ToString(),
                    Readc[6]                         ,
                    (0).ToString(),
                    Readc[7]                         ,
                    (0).ToString(),
                    Readc[8]                         ,
                    (0).ToString(),
                    Readc[9]                         ,
                    (0).ToString(),
                    Readc[10]                        ,
                    (0).ToString(),
                    (999).ToString(),
                    (999).ToString(),
                    (999).ToString(),
                    (999).ToString(),
                    (999).ToString(),
                    (2).ToString()
                });

            PutStaffIntoGame(staffID, ref WhatCodeItIs, ref WhatIDItIs);
        }
    }
    /// <summary>
    /// Scans rows i 0..3 and columns j 0..4. A slot is open when field j is above 0 and field j + 6
    /// holds "0"; the first open slot gets staffID and returns its position as itemcode = j, itemid
    /// = i. With no open slot, nothing changes. Staff 2 hired at tutorial step 2 advances the
    /// tutorial to step 3.
    /// </summary>
    public void PutStaffIntoGame(int staffID, ref int itemcode, ref int itemid)
    {
        if (staffID == 2 && AF.User.user.tutorial == 2)
        {
            AF.User.user.tutorial = 3;
            SetTutorUI(5);
            AF.UI_s.tutorial(2);
            AF.UI_s.Stuff_Overview.SetActive(false);
        }
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (AF.User.user.ShopItem[i] != null)
                {
                    if (int.Parse(AF.User.user.ShopItem[i][j]) > 0)
                    {
                        if (AF.User.user.ShopItem[i][j + 6] == (0).ToString())
                        {
                            itemcode = j; itemid = i;
                            AF.User.user.ShopItem[i][6 + j] = staffID.ToString();
                            AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().CreateStuffInShop(i, j);
                            return;
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Reverse of placement: scans in the same order, resets the first slot holding stuffID to "0"
    /// and has the shop generator remove its display.
    /// </summary>
    public void RedrawStuffFromWork(int stuffID)
    {
        for (int i = 0; i < 4; i++)
        {
            for (int j = 0; j < 5; j++)
            {
                if (AF.User.user.ShopItem[i][6 + j] == stuffID.ToString())
                {
                    AF.User.user.ShopItem[i][6 + j] = (0).ToString();
                    AF.UI_s.ShopItemGenerator.GetComponent<ShopItemGenerator>().RedrewStuffFromShop(stuffID, i, j);
                    return;
                }
            }
        }
    }
    /// <summary>
    /// Unlocks a recipe and sets its gear-code slot to "1". realGEAR is column 0 of the gear's row,
    /// and the type row is the GearCode range containing gearID, or 0 if none does. A missing type
    /// row is created with four "0" entries, so realGEAR must then be 0..3.
    /// </summary>
    public void NewReceiptAvailable(int gearID)
    {
        int realGEAR = int.Parse(AF.Sys.Gear()[gearID][0]);
        AF.User.user.CraftAvailable[gearID] = true;
        int gearTYPEid = 0;
        for (int i = 0; i < AF.GearCode.Length - 1; i++)
        {
            if (gearID >= AF.GearCode[i] && gearID < AF.GearCode[i + 1])
            {
                gearTYPEid = i;
            }
        }
        if (AF.User.user.CraftGearCodeAvailable[gearTYPEid] == null)
        {
            List<string> temp = new List<string>();
            for (int ii = 0; ii <= 3; ii++)
            {
                temp.Add((0).ToString());
            }
            AF.User.user.CraftGearCodeAvailable[gearTYPEid] = temp;
        }

        if (AF.User.user.CraftGearCodeAvailable[gearTYPEid][realGEAR] == 0.ToString())
        {
            AF.User.user.CraftGearCodeAvailable[gearTYPEid][realGEAR] = 1.ToString();
        }
    }
    //NOTE: 教學用的對話泡泡呼叫
    public void SetTutorUI(int id)
    {
        // While ManualClose is set, every SetTutorUI call is ignored, including those from
        // RollEvent and the timed sequences.
        if (AF.UI_s.Tutor_UI.GetComponent<TutorUI>().ManualClose)
        {
            return;
        }
        AF.UI_s.Tutor_UI.SetActive(true);
        Tutor.SetTutor(id);
    }
    public void StopShowingTutor()
    {
        // StopAllCoroutines ends every coroutine started from this component: tutorial sequences,
        // KC reset timers and a pending Autosave.
        StopAllCoroutines();
    }
    public void CloseTutorUI()
    {
        AF.UI_s.Tutor_UI.SetActive(false);
    }
    //商品清單介面中，商品本身所需材料是不足，原物料的檢查
    public bool[] CheckCraftAvailable(List<int> gearID)
    {
        // Returns one flag per requested gear, in input order. Material ids sit in columns 17, 19
        // and 21 and amounts in 18, 20 and 22; the n-th id found is compared with column 18 + 2n.
        // Blank or unreadable id columns are skipped by the empty catch, and a gear with no ids
        // counts as craftable.
        bool[] returnSet = new bool[gearID.Count];
        for (int ii = 0; ii < gearID.Count; ii++)
        {
            List<string> Gearnow = AF.Sys.Gear()[gearID[ii]];
            List<int> CCB = new List<int>();
            for (int jj = 17; jj < 22; jj += 2)
            {
                try
                {
                    if (!string.IsNullOrEmpty(Gearnow[jj]))
                    {
                        CCB.Add(int.Parse(Gearnow[jj]));
                    }

                }
                catch { }
            }
            bool satisfyRequeriment = true;
            for (int jj = 0; jj < CCB.Count; jj++)
            {
                if (AF.User.user.Material[CCB[jj]] < int.Parse(Gearnow[18 + (jj * 2)]))
                {
                    satisfyRequeriment = false;
                    break;
                }
            }
            returnSet[ii] = satisfyRequeriment;
        }

        return returnSet;
    }
    //INFO：檢查材料是否足夠是否足夠，並消耗材料
    public bool CheckCraftAvialableAndReduceTheMaterial(int gearID)
    {
        // Same check as CheckCraftAvailable for one gear, but without the try, so a malformed
        // column throws. Materials are deducted only after every requirement passes, so a false
        // result leaves stock untouched. Needing 4 of a material with 5 owned returns true and
        // leaves 1.
        List<string> Gearnow = AF.Sys.Gear()[gearID];
        List<int> CCB = new List<int>();
        for (int jj = 17; jj < 22; jj += 2)
        {
            if (!string.IsNullOrEmpty(Gearnow[jj]))
            {
                CCB.Add(int.Parse(Gearnow[jj]));
            }
        }
        bool satisfyRequeriment = true;
        for (int jj = 0; jj < CCB.Count; jj++)
        {
            if (AF.User.user.Material[CCB[jj]] < int.Parse(Gearnow[18 + (jj * 2)]))
            {
                satisfyRequeriment = false;
                break;
            }
        }
        if (satisfyRequeriment)
        {
            for (int jj = 0; jj < CCB.Count; jj++)
            {
                AF.User.user.Material[CCB[jj]] -= int.Parse(Gearnow[18 + (jj * 2)]);
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// Plays a sound only outside the adventure page, at the "sfx" preference volume, which reads 0
    /// when unset. PlayAudioAdvanture mirrors this for the adventure page, so each call is heard on
    /// only one of the two screens.
    /// </summary>
    public void PlayAudio(AudioSource AS)
    {
        if (AF.OnAdvanturePage)
        {
            return;
        }
        AS.volume = PlayerPrefs.GetFloat("sfx");
        AS.Play();
        return;
    }
    public void PlayAudioAdvanture(AudioSource AS)
    {
        if (!AF.OnAdvanturePage)
        {
            return;
        }
        AS.volume = PlayerPrefs.GetFloat("sfx");
        AS.Play();
        return;
    }
    public void UnlockAchievement(int AchID)
    {
        Achieve.GetNewAchievement(AchID);
    }
    public void CheckChestIsFull()
    {
        // Every Chest-tagged object shows its full marker once the stored item count reaches the
        // storage capacity and hides it below that.
        GameObject[] _chests = GameObject.FindGameObjectsWithTag("Chest");
        if (AF.User.user.Storage.Count >= AF.User.user.storage)
        {
            foreach (GameObject _chest in _chests)
            {
                _chest.GetComponent<ChestOnclick>().Full.SetActive(true);
            }
        }
        else
        {
            foreach (GameObject _chest in _chests)
            {
                _chest.GetComponent<ChestOnclick>().Full.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Builds the single-item random order that ReceiveMissionReword reads for MissionID -1 and
    /// resets its finished flag. The item comes from unlocked recipes with ids from GearCode[3] up
    /// to, but not including, GearCode[11].
    /// </summary>
    public void ResetRandomMission()
    {
        PlayerPrefs.SetInt("RMFinished", 0);

        int NPCget = Random.Range(100, 164);
        List<int> AvailableLIST = new List<int>();
        for (int i = 0; i < AF.User.user.CraftAvailable.Length; i++)
        {
            if (AF.User.user.CraftAvailable[i] && i >= AF.GearCode[3] && i < AF.GearCode[11])
            {
                AvailableLIST.Add(i);
            }
        }
        int whatitem = 0;
        try
        {
            // Random.Range with int arguments excludes the upper bound, so Count covers every
            // unlocked recipe in AvailableLIST. With an empty list the indexer throws and the
            // catch falls back to item 351.
            whatitem = AvailableLIST[Random.Range(0, AvailableLIST.Count)];
        }
        catch
        {
            whatitem = 351;
        }
        // The creation time is stored as text in the current culture's default DateTime format.
        DateTime currentdate = System.DateTime.Now;
        int itemcost = int.Parse(AF.Sys.Gear()[whatitem][14]);
        int totalcost = itemcost;
        // Base price: items costing under 200 add 100..199. Others add from half to just under 1.5
        // times the cost, so cost 300 adds 150..449, for a total of 450..749.
        if (itemcost < 200)
        {
            totalcost += Random.Range(100, 200);
        }
        else
        {
            totalcost += Random.Range((int)(itemcost * 0.5f), (int)(itemcost * 1.5f));
        }
        int missiontype = 0;
        // Items below GearCode[10] get one of four order types, forced to plain type 0 until
        // mission 4 is done. Other items call Range(0, 1), which can only return 0.
        if (whatitem < AF.GearCode[10])
        {
            missiontype = Random.Range(0, 4);

            if (AF.User.user.Mission[4] == 0)
            {
                missiontype = 0;
            }
        }
        else
        {
            missiontype = Random.Range(0, 1);
        }
        if (missiontype == 0)
        {
            PlayerPrefs.SetInt("RMNPC", NPCget);
            PlayerPrefs.SetString("RMPrice", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + whatitem.ToString() + "@N1");
            PlayerPrefs.SetString("RMTime", currentdate.ToString());
        }
        else if (missiontype == 1)
        {
            // The material filter draws 1..6, narrowed to 1..4 until mission 5 is done. This type
            // adds a second bonus of 20% up to 50% of cost, or 100..199 for items under 200.
            int whatmate = Random.Range(1, 7);
            if (AF.User.user.Mission[5] == 0)
            {
                whatmate = Random.Range(1, 5);
            }

            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC", NPCget);
            PlayerPrefs.SetString("RMPrice", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + whatitem.ToString() + "@N1@M" + whatmate.ToString());
            PlayerPrefs.SetString("RMTime", currentdate.ToString());
        }
        else if (missiontype == 2)
        {
            // Attack target: cut = 1 - atk/1000, then the bonus is a float draw between atk × cut
            // / 2 and atk × cut, truncated. For atk 200: cut 0.8, bonus 80..160, target 280..360.
            // A higher base attack gives a smaller relative margin.
            int atkget = 0;
            int realatk = int.Parse(AF.Sys.Gear()[whatitem][9]);
            float cut = 1f - (realatk / 1000f);
            float cut2 = cut / 2f;
            atkget = realatk + (int)Random.Range(realatk * cut2, realatk * cut);
            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC", NPCget);
            PlayerPrefs.SetString("RMPrice", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + whatitem.ToString() + "@N1@A" + atkget.ToString());
            PlayerPrefs.SetString("RMTime", currentdate.ToString());
        }
        else if (missiontype == 3)
        {
            int whatmate = Random.Range(1, 7);
            if (AF.User.user.Mission[5] == 0)
            {
                whatmate = Random.Range(1, 5);
            }

            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            // Type 3 combines the material filter with an intelligence target computed like the
            // attack one, and adds two more price bonuses, one before and one after that target.
            int intget = 0;
            int realint = int.Parse(AF.Sys.Gear()[whatitem][10]);
            float cut = 1f - (realint / 1000f);
            float cut2 = cut / 2f;
            intget = realint + (int)Random.Range(realint * cut2, realint * cut);

            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC", NPCget);
            PlayerPrefs.SetString("RMPrice", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement", "W" + whatitem.ToString() + "@N1@M" + whatmate.ToString() + "@I" + intget.ToString());
            PlayerPrefs.SetString("RMTime", currentdate.ToString());
        }
    }
    /// <summary>
    /// Same generator as ResetRandomMission, but for the bulk order under the RM...2 keys read for
    /// MissionID -2. It asks for 5..19 items and scales the base price by amount + 2 before any
    /// type bonus.
    /// </summary>
    public void ResetRandomMission2()
    {
        PlayerPrefs.SetInt("RMFinished2", 0);
        int NPCget = Random.Range(100, 164);
        List<int> AvailableLIST = new List<int>();
        for (int i = 0; i < AF.User.user.CraftAvailable.Length; i++)
        {
            if (AF.User.user.CraftAvailable[i] && i >= AF.GearCode[3] && i < AF.GearCode[11])
            {
                AvailableLIST.Add(i);
            }
        }
        int whatitem = 0;
        try
        {
            // As in the first random order, an empty list lands in the catch and uses item 351.
            whatitem = AvailableLIST[Random.Range(0, AvailableLIST.Count)];
        }
        catch
        {
            whatitem = 351;
        }
        DateTime currentdate = System.DateTime.Now;
        int itemcost = int.Parse(AF.Sys.Gear()[whatitem][14]);
        int totalcost = itemcost;
        if (itemcost < 200)
        {
            totalcost += Random.Range(100, 200);
        }
        else
        {
            totalcost += Random.Range((int)(itemcost * 0.5f), (int)(itemcost * 1.5f));
        }
        // For example, cost 300 plus a bonus of 200 gives 500, and amount 10 multiplies it by 12
        // to 6000. Type bonuses added later are not multiplied.
        int amount = Random.Range(5, 20);
        totalcost *= amount + 2;
        int missiontype = 0;
        if (whatitem < AF.GearCode[10])
        {
            missiontype = Random.Range(0, 4);

            if (AF.User.user.Mission[4] == 0)
            {
                missiontype = 0;
            }
        }
        else
        {
            missiontype = Random.Range(0, 1);
        }
        if (missiontype == 0)
        {
            PlayerPrefs.SetInt("RMNPC2", NPCget);
            PlayerPrefs.SetString("RMPrice2", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + whatitem.ToString() + "@N" + amount.ToString());
            PlayerPrefs.SetString("RMTime2", currentdate.ToString());
        }
        else if (missiontype == 1)
        {
            int whatmate = Random.Range(1, 7);
            if (AF.User.user.Mission[5] == 0)
            {
                whatmate = Random.Range(1, 5);
            }
            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC2", NPCget);
            PlayerPrefs.SetString("RMPrice2", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + whatitem.ToString() + "@N" + amount.ToString() + "@M" + whatmate.ToString());
            PlayerPrefs.SetString("RMTime2", currentdate.ToString());
        }
        else if (missiontype == 2)
        {
            int atkget = 0;
            int realatk = int.Parse(AF.Sys.Gear()[whatitem][9]);
            float cut = 1f - (realatk / 1000f);
            float cut2 = cut / 2f;
            atkget = realatk + (int)Random.Range(realatk * cut2, realatk * cut);
            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC2", NPCget);
            PlayerPrefs.SetString("RMPrice2", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + whatitem.ToString() + "@N" + amount.ToString() + "@A" + atkget.ToString());
            PlayerPrefs.SetString("RMTime2", currentdate.ToString());
        }
        else if (missiontype == 3)
        {
            int whatmate = Random.Range(1, 7);
            if (AF.User.user.Mission[5] == 0)
            {
                whatmate = Random.Range(1, 5);
            }
            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            int intget = 0;
            int realint = int.Parse(AF.Sys.Gear()[whatitem][10]);
            float cut = 1f - (realint / 1000f);
            float cut2 = cut / 2f;
            intget = realint + (int)Random.Range(realint * cut2, realint * cut);

            if (itemcost < 200)
            {
                totalcost += Random.Range(100, 200);
            }
            else
            {
                totalcost += Random.Range((int)(itemcost * 0.2f), (int)(itemcost * 0.5f));
            }
            PlayerPrefs.SetInt("RMNPC2", NPCget);
            PlayerPrefs.SetString("RMPrice2", "C" + totalcost.ToString());
            PlayerPrefs.SetString("RMRequirement2", "W" + whatitem.ToString() + "@N" + amount.ToString() + "@M" + whatmate.ToString() + "@I" + intget.ToString());
            PlayerPrefs.SetString("RMTime2", currentdate.ToString());
        }
    }
    bool l;
    public bool isL()
    {
        return l;
    }
    /// <summary>
    /// Returns the index i where GearCode[i] &lt;= gearID &lt; GearCode[i + 1], checking in
    /// ascending order. Ids outside every range return 0, the same as the first range. With
    /// boundaries 40 and 60 at indexes 2 and 3, gear 45 gives 2.
    /// </summary>
    public int GetGearType(int gearID)
    {
        int type = 0;
        for (int i = 0; i < AF.GearCode.Length - 1; i++)
        {
            if (gearID >= AF.GearCode[i] && gearID < AF.GearCode[i + 1])
            {
                type = i;
                return type;
            }
        }
        return type;
    }

    /// <summary>
    /// Unity calls this on a quit request. While AllowQuiting is false the quit is cancelled and
    /// the confirmation panel appears; ApplicationQuit sets the flag first, so its own quit goes
    /// through.
    /// </summary>
    void OnApplicationQuit()
    {
        if (!AllowQuiting)
        {
            Application.CancelQuit();
            Quit.SetActive(true);
        }
        else { return; }
    }
    public void ApplicationQuit()
    {
        AllowQuiting = true;
        Application.Quit();
    }
    /// <summary>
    /// Maps specific mission ids to achievement ids 74 through 122, one achievement per listed
    /// mission; any other id does nothing. ReceiveMissionReword calls it before any payment or
    /// reward.
    /// </summary>
    public void CheckMissionAchievement(int missionID)
    {
        switch (missionID)
        {
            case 205:
                {
                    UnlockAchievement(74);
                    return;
                }
            case 182:
                {
                    UnlockAchievement(75);
                    return;
                }
            case 214:
                {
                    UnlockAchievement(76);
                    return;
                }
            case 130:
                {
                    UnlockAchievement(77);
                    return;
                }
            case 24:
                {
                    UnlockAchievement(78);
                    return;
                }
            case 28:
                {
                    UnlockAchievement(79);
                    return;
                }
            case 50:
                {
                    UnlockAchievement(80);
                    return;
                }
            case 169:
                {
                    UnlockAchievement(81);
                    return;
                }
            case 273:
                {
                    UnlockAchievement(82);
                    return;
                }
            case 127:
                {
                    UnlockAchievement(83);
                    return;
                }
            case 34:
                {
                    UnlockAchievement(84);
                    return;
                }
            case 141:
                {
                    UnlockAchievement(85);
                    return;
                }
            case 269:
                {
                    UnlockAchievement(86);
                    return;
                }
            case 55:
                {
                    UnlockAchievement(87);
                    return;
                }
            case 110:
                {
                    UnlockAchievement(88);
                    return;
                }
            case 87:
                {
                    UnlockAchievement(89);
                    return;
                }
            case 165:
                {
                    UnlockAchievement(90);
                    return;
                }
            case 136:
                {
                    UnlockAchievement(91);
                    return;
                }
            case 99:
                {
                    UnlockAchievement(92);
                    return;
                }
            case 17:
                {
                    UnlockAchievement(93);
                    return;
                }
            case 265:
                {
                    UnlockAchievement(94);
                    return;
                }
            case 217:
                {
                    UnlockAchievement(95);
                    return;
                }
            case 285:
                {
                    UnlockAchievement(96);
                    return;
                }
            case 95:
                {
                    UnlockAchievement(97);
                    return;
                }
            case 244:
                {
                    UnlockAchievement(98);
                    return;
                }
            case 247:
                {
                    UnlockAchievement(99);
                    return;
                }
            case 255:
                {
                    UnlockAchievement(100);
                    return;
                }
            case 121:
                {
                    UnlockAchievement(101);
                    return;
                }
            case 192:
                {
                    UnlockAchievement(102);
                    return;
                }
            case 211:
                {
                    UnlockAchievement(103);
                    return;
                }
            case 239:
                {
                    UnlockAchievement(104);
                    return;
                }
            case 234:
                {
                    UnlockAchievement(105);
                    return;
                }
            case 259:
                {
                    UnlockAchievement(106);
                    return;
                }
            case 277:
                {
                    UnlockAchievement(107);
                    return;
                }
            case 225:
                {
                    UnlockAchievement(108);
                    return;
                }
            case 79:
                {
                    UnlockAchievement(109);
                    return;
                }
            case 281:
                {
                    UnlockAchievement(110);
                    return;
                }
            case 208:
                {
                    UnlockAchievement(111);
                    return;
                }
            case 185:
                {
                    UnlockAchievement(112);
                    return;
                }
            case 152:
                {
                    UnlockAchievement(113);
                    return;
                }
            case 64:
                {
                    UnlockAchievement(114);
                    return;
                }
            case 114:
                {
                    UnlockAchievement(115);
                    return;
                }
            case 146:
                {
                    UnlockAchievement(116);
                    return;
                }
            case 251:
                {
                    UnlockAchievement(117);
                    return;
                }
            case 221:
                {
                    UnlockAchievement(118);
                    return;
                }
            case 10:
                {
                    UnlockAchievement(119);
                    return;
                }
            case 291:
                {
                    UnlockAchievement(120);
                    return;
                }
            case 304:
                {
                    UnlockAchievement(121);
                    return;
                }
            case 307:
                {
                    UnlockAchievement(122);
                    return;
                }
        }
    }
    /// <summary>
    /// Rebuilds CTCs from every CraftItem object, storing its ItemCode, ItemID and CraftControl,
    /// plus the staff id and skill list for staffed tables (StaffID 0 means no staff). Bonuses are
    /// assigned in a second pass, after the list is complete, so each table's CheckImprove sees
    /// every other table.
    /// </summary>
    public void ResetCraftTables()
    {
        CTCs = new List<CraftTableClass>();
        GameObject[] _CIs = GameObject.FindGameObjectsWithTag("CraftItem");
        foreach (GameObject C in _CIs)
        {

            CraftTableClass CCC = new CraftTableClass();
            CCC.ItemCode = C.GetComponent<CraftControl>().ItemCode;
            CCC.ItemID = C.GetComponent<CraftControl>().ItemID;
            CCC.CC = C.GetComponent<CraftControl>();
            if (C.GetComponent<CraftControl>().staff != null)
            {
                CCC.StaffID = C.GetComponent<CraftControl>().StaffID;
                CCC.StuffSkills = AF.StaffDB.StaffSkills(CCC.StaffID);
            }
            else { CCC.StaffID = 0; }
            CTCs.Add(CCC);
        }
        foreach (GameObject C in _CIs)
        {
            CraftSkillImprove CSI = CheckImprove(C.GetComponent<CraftControl>());
            C.GetComponent<CraftControl>().csi = CSI;
        }
    }
    /// <summary>
    /// Collects bonuses for CC; its own entry always counts. Another staffed table counts with
    /// skill 522 if it shares ItemCode but not ItemID, with 523 if it shares ItemID but not
    /// ItemCode, or with 524 if it lies within one of CC on both. Each table adds at most once.
    /// </summary>
    public CraftSkillImprove CheckImprove(CraftControl CC)
    {
        CraftSkillImprove CSI = new CraftSkillImprove();
        foreach (CraftTableClass CCC in CTCs)
        {
            if (CCC.CC != CC)
            {
                if (CCC.StaffID != 0)
                {
                    if (CCC.StuffSkills.Contains(522) && CCC.ItemCode == CC.ItemCode && CCC.ItemID != CC.ItemID)
                    {
                        CSI.PutAddIntoCSI(CCC);
                    }
                    else if (CCC.StuffSkills.Contains(523) && CCC.ItemID == CC.ItemID && CCC.ItemCode != CC.ItemCode)
                    {
                        CSI.PutAddIntoCSI(CCC);
                    }
                    else if (CCC.StuffSkills.Contains(524) && CCC.ItemID >= (CC.ItemID - 1) && CCC.ItemID <= (CC.ItemID + 1) && CCC.ItemCode >= (CC.ItemCode - 1) && CCC.ItemCode <= (CC.ItemCode + 1))
                    {
                        CSI.PutAddIntoCSI(CCC);
                    }
                }
            }
            else
            {
                CSI.PutAddIntoCSI(CCC);
            }
        }
        return CSI;
    }
    /// <summary>
    /// Shares EXP earned at cc with other tables according to the earning staff's skills: 525 for
    /// the same ItemCode, 526 for the same ItemID, 527 for tables within one on both. Each other
    /// table receives it at most once, and cc itself never does here.
    /// </summary>
    public void ShareCraftEXP(CraftControl cc, int EXP, List<int> m_stuffskills)
    {
        foreach (CraftTableClass CCC in CTCs )
        {
            if (CCC.CC != cc)
            {
                 if (m_stuffskills.Contains(525) && CCC.ItemCode == cc.ItemCode)
                {
                    CCC.CC.GetEXP(EXP,true);
                }
                else if (m_stuffskills.Contains(526) && CCC.ItemID == cc.ItemID)
                {
                    CCC.CC.GetEXP(EXP, true);
                }
                else if (m_stuffskills.Contains(527) && CCC.ItemID >= (cc.ItemID - 1) && CCC.ItemID <= (cc.ItemID + 1) && CCC.ItemCode >= (cc.ItemCode - 1) && CCC.ItemCode <= (cc.ItemCode + 1))
                {
                    CCC.CC.GetEXP(EXP, true);
                }
            }
        }
    }
}
