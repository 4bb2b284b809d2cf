/*
 * Runs the end of a day and the start of the next, plus the letter keyboard, the yes/no panel and
 * typed-out dialogue. Saying yes to the sleep question calls GoToSleep, which fades out and starts
 * EndOfDay. EndOfDay adds each Temp EXP into its total and animates the gains as cards in six
 * shared slots. The confirm button calls EndOfDayNext, which either loads the SceneDemoEnd scene
 * or runs NewDayMenu, IncreaseDate, EndOfDayNext2 and NewDay in that order. Both name tags on the
 * keyboard return to BeginTalk with the townsfolk stored in lastTownsfolkInteractedWith, so that
 * field must be set before the keyboard opens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using TMPro;

public partial class GameScript : MonoBehaviour
{
    IEnumerator ComplimentTalkPhase(string name)
    {
        // talkPhasing is set here and is not cleared in this method, even when no text is shown.
        talkPhasing = true;

        curDialogueText = dialogue.GetComplimentText(name);
        txtDialogueText.text = string.Empty;

        // Stored so that KeyboardDone can go back into the same conversation through BeginTalk.
        lastTownsfolkInteractedWith = name;

        // A text of "*" or an empty text means there is nothing to say, so no dialogue starts and
        // canContinueWithConversation is left as it was.
        if (curDialogueText == "*" || curDialogueText == string.Empty)
        {

        }
        else
        {
            ShowDialogueCoroutine = ShowDialogue(curDialogueText);
            StartCoroutine(ShowDialogueCoroutine);

            // The player can move the conversation on only 0.4 s after the text starts typing out.
            yield return new WaitForSeconds(0.4f);
            canContinueWithConversation = true;
        }
    }

    void OpenKeyboard(string s)
    {
        menuKeyboard.SetActive(true);

        // Starts from the given string, so the keyboard can open already holding a name.
        keyboardString = s;
        RefreshKeyboard();

        //Select the button
        eventSystem.SetSelectedGameObject(null);
        // The selection is cleared first, so this call always sets a new selection on the delete
        // button.
        eventSystem.SetSelectedGameObject(bKeyboardDelete);

    }

    void RefreshKeyboard()
    {
        // There are 12 letter boxes, which is why KeyboardSelect stops at 12 characters; boxes
        // past the string's end are blanked.
        for (int i = 0; i < 12; i++)
        {
            if (i < keyboardString.Length)
            {
                // A string of exactly one character is upper-cased, so the first letter typed is
                // always a capital; later letters are kept as typed.
                if (keyboardString.Length == 1)
                {
                    keyboardString = keyboardString.ToUpper();
                }

                txtkeyboard[i].text = (keyboardString[i]).ToString();
            }
            else
            {
                txtkeyboard[i].text = string.Empty;
            }
        }


        // The cursor block moves 10 units for each character: an empty string puts it at x =
        // -55.5, and three characters put it at 30 - 55.5 = -25.5.
        keyboardBlock.transform.localPosition = new Vector2((keyboardString.Length * 10) - 55.5f, keyboardBlock.transform.localPosition.y);
    }

    public void KeyboardDone()
    {
        // An empty string does nothing, and the keyboard stays open until at least one letter has
        // been entered.
        if (keyboardString.Length > 0)
        {
            menuKeyboard.SetActive(false);

            // Heart EXP waiting in townsfolkToAddHeartEXP is granted when the name is confirmed.
            if (townsfolkToAddHeartEXP != 0)
            {
                AddHeartEXP();
            }

            // keyboardTag chooses which MenuScript field receives the text; with any other tag the
            // keyboard closes and no talk resumes.
            if (keyboardTag == "#input_Littlewood")
            {
                MenuScript.townName = keyboardString;

                BeginTalk(lastTownsfolkInteractedWith);
            }
            else if (keyboardTag == "#input_Title")
            {
                MenuScript.title = keyboardString;

                BeginTalk(lastTownsfolkInteractedWith);
            }

        }
    }

    public void KeyboardBackspace()
    {

        if (keyboardString.Length > 0)
        {
            // Drops only the last character, and the display and cursor are redrawn afterwards.
            keyboardString = keyboardString.Substring(0, keyboardString.Length - 1);

            RefreshKeyboard();

        }
    }

    public void KeyboardSelect(string c)
    {


        if (keyboardString.Length < 12)
        {
            keyboardString = keyboardString + c;

            RefreshKeyboard();
        }
    }

    public void Yes()
    {
    }

    public void No()
    {
    }

    /// <summary>
    /// Shows the yes/no panel. The type says what Yes does in YesToMiniQuestion: 0 sleep, 1
    /// destroy objectToDestroy, 2 donate potentialDonationID.
    /// </summary>
    void AskMiniQuestion(string s, int type)
    {
        // Stored so that YesToMiniQuestion knows which action to run; answeringMiniQuestion stays
        // true until StopAnsweringMiniQuestion clears it.
        miniQuestionType = type;
        answeringMiniQuestion = true;
        txtMiniQuestion.text = s;
        panelMiniQuestion.SetActive(true);

        //Select the button
        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bMiniQuestionYes);
    }

    public void YesToMiniQuestion()
    {
        if (miniQuestionType == 0)
        {
            // interacting is set so the player can't act during the fade into EndOfDay.
            interacting = true;

            StartCoroutine(GoToSleep());
        }
        else if (miniQuestionType == 1)
        {
            audio.PlayOneShot(destroySound, MenuScript.soundEffectsVolume);


            // Indoors, the object being removed is refunded at the cost of a Bed; outdoors, the
            // cost is looked up by the object's name.
            if (isIndoor)
            {
                RefundMaterials(GetBuildCost("Bed"));
            }
            else
            {
                RefundMaterials(GetBuildCost(objectToDestroy.name));
            }


            // Each of these three named structures is hidden rather than destroyed, and is marked
            // in discoverLevel at a fixed index.
            if (objectToDestroy.name == "Marketplace")
            {
                discoverLevel[84] = 1;

                objectToDestroy.SetActive(false);
                objectToDestroy = null;
            }
            else if (objectToDestroy.name == "Town Square")
            {
                discoverLevel[93] = 1;

                objectToDestroy.SetActive(false);
                objectToDestroy = null;
            }
            else if (objectToDestroy.name == "Air Balloon Station")
            {
                discoverLevel[88] = 1;

                objectToDestroy.SetActive(false);
                objectToDestroy = null;
            }
            else
            {
                // Only this branch sets sayingYesToMiniQuestion; the three hidden structures above
                // do not.
                sayingYesToMiniQuestion = true;

                // A house or structure also has an indoor scene under IndoorParentObj, found by
                // GetHouseNum, and that scene is destroyed with it.
                if (objectToDestroy.tag == "house" || objectToDestroy.tag == "structure")
                {
                    Destroy(IndoorParentObj[GetHouseNum(objectToDestroy.name)]);
                }

                discoverLevel[GetDiscoverLevel(objectToDestroy.name)] = 1;


                Destroy(objectToDestroy);

            }
        }
        else if (miniQuestionType == 2)
        {
            // Donating uses up one of the item from the inventory and marks its ID as donated
            // before the museum room is redrawn.
            inventory[potentialDonationID]--;
            museumDonatedItem[potentialDonationID] = true;

            RefreshMuseumRoom();
        }


        panelMiniQuestion.SetActive(false);
        // Both answers close the panel the same way, through StopAnsweringMiniQuestion.
        StartCoroutine(StopAnsweringMiniQuestion());

    }

    public void NoToMiniQuestion()
    {
        panelMiniQuestion.SetActive(false);

        StartCoroutine(StopAnsweringMiniQuestion());
    }

    IEnumerator StopAnsweringMiniQuestion()
    {
        // The two flags are cleared 0.1 s later instead of in the same frame as the button press.
        yield return new WaitForSeconds(0.1f);

        answeringMiniQuestion = false;
        interacting = false;
    }

    IEnumerator GoToSleep()
    {
        FadeOut();

        // The 0.65 s wait lets the fade-out finish before the EXP screen appears.
        yield return new WaitForSeconds(0.65f);

        StartCoroutine(EndOfDay());
    }

    void SkipEndOfDay()
    {
    }

    public void EndOfDayNext()
    {
        menuEndOfDay.SetActive(false);
        eventSystem.SetSelectedGameObject(null);

        // Sent as a message to musicBox, so any of its components with a PlayDay method handles
        // it.
        musicBox.SendMessage("PlayDay");


        // day has not been advanced yet at this point, so the check uses the day that has just
        // ended.
        if (day >= 5)
        {
            SceneManager.LoadScene("SceneDemoEnd");
        }
        else
        {
            StartCoroutine(NewDayMenu());
        }

    }

    IEnumerator NewDayMenu()
    {
        // The date moves on first, so the banner shows the new day.
        IncreaseDate();

        txtNewDay.text = GetDayName(day);

        // This counts days from the first day of year 1 as 1. For example, day 3 of week 2 in
        // season 1 of year 1 gives 3 + 7 + 0 + 0 = 10, and "Day 10" is shown.
        int thisGameDay = day + ((week - 1) * 7) + ((season - 1) * 28) + ((year - 1) * 112);
        txtNewDaySeason.text = "Day " + thisGameDay;

        menuNewDay.SetActive(true);

        // The banner stays up for 2.5 s before the new day is set up.
        yield return new WaitForSeconds(2.5f);

        menuNewDay.SetActive(false);


        StartCoroutine(EndOfDayNext2());
    }

    /// <summary>
    /// One day on, with the rule NewDayMenu's day count assumes: 7-day weeks, 4-week seasons and
    /// 4-season years. daysPlayed counts every day.
    /// </summary>
    void IncreaseDate()
    {
        daysPlayed++;
        day++;

        if (day > 7)
        {
            day = 1;
            week++;
        }
        if (week > 4)
        {
            week = 1;
            season++;
        }
        if (season > 4)
        {
            season = 1;
            year++;
        }
    }

    /// <summary>
    /// The start-of-day reset of the state nothing else resets, then the day's spawns.
    /// </summary>
    void NewDay()
    {
        dayEXP = 0;
        timeOfDay = 0;
        complimentedToday = false;

        // Stages set with SetTomorrowLevel take effect today. 0 means none was set, and each is
        // used once.
        for (int i = 0; i < 20; i++)
        {
            if (townsfolkTomorrowLevel[i] != 0)
            {
                townsfolkLevel[i] = townsfolkTomorrowLevel[i];
                townsfolkTomorrowLevel[i] = 0;
            }
        }

        // The player's items left in the item stands have sold overnight and turn into dewdrops,
        // which ItemStand pays out.
        for (int i = 0; i < 8; i++)
        {
            if (isMyItemInItemStand[i])
            {
                itemStandValue[i] = GetItemValue(itemStand[i]);
                itemStand[i] = 9999;
                isMyItemInItemStand[i] = false;
            }
        }
        if (MarketplaceObj.activeSelf)
        {
            RefreshItemStands();
        }

        // Each crop on the town's map grows one bloom level overnight and is redrawn, as LoadMap
        // draws it.
        for (int i = 0; i < 2500; i++)
        {
            if (mapDataObj[i] != null && mapDataObj[i].tag == "crop")
            {
                bloomLevel[i]++;
                mapDataObj[i].SendMessage("InitCrop", new CropPackage(bloomLevel[i], i));
            }
        }

        // EndOfDay has already added yesterday's Temp EXP into the totals, so the Temp arrays
        // start empty and the packages are rebuilt from the totals, as SetData does.
        for (int i = 0; i < 10; i++)
        {
            hobbyEXPTemp[i] = 0;
            hobbyEXPPackage[i] = GetHeartExpPackage(hobbyEXP[i]);
        }
        for (int i = 0; i < 20; i++)
        {
            townsfolkHeartEXPTemp[i] = 0;
            townsfolkHeartExpPackage[i] = GetHeartExpPackage(townsfolkHeartEXP[i]);
        }

        // The empty fatigue bar and the new date.
        RefreshTopMenu();

        // DayTime starts running again from timeOfDay 0, and new weeds and meteorites are then
        // spawned for the day.
        StartCoroutine(DayTime());
        SpawnWeeds(1);
        SpawnMeteorite(1);
    }

    IEnumerator EndOfDayNext2()
    {
        // The day is reset while the screen is still faded out, so the changes happen out of
        // sight; fading in follows 0.65 s later.
        NewDay();

        yield return new WaitForSeconds(0.65f);

        FadeIn();

        yield return new WaitForSeconds(0.2f);

        // Control goes back to the player 0.2 s after the fade-in begins.
        interacting = false;
    }

    IEnumerator EndOfDay()
    {
        bEndOfDayConfirm.SetActive(false);
        menuEndOfDay.SetActive(true);


        // expSlotStatus holds 0 for a free slot, 1 for a card that is still animating and 2 for a
        // card that has finished; every slot starts out free and hidden.
        for (int k = 0; k < 6; k++)
        {
            expSlotStatus[k] = 0;
            expCard[k].SetActive(false);
        }

        List<ExpCard> expCardList = new List<ExpCard>();


        for (int i = 1; i < 20; i++)
        {
            // Only positive gains get a card, and each gain is added to its total here, before the
            // cards are shown. ShowExpCard relies on this when it subtracts the Temp value again
            // to find the level before the gain.
            if (townsfolkHeartEXPTemp[i] > 0)
            {
                expCardList.Add(new ExpCard("Townsfolk", i, townsfolkHeartEXPTemp[i]));

                townsfolkHeartEXP[i] += townsfolkHeartEXPTemp[i];
            }
        }
        for (int i = 0; i < 10; i++)
        {
            if (hobbyEXPTemp[i] > 0)
            {
                expCardList.Add(new ExpCard("Hobby", i, hobbyEXPTemp[i]));

                hobbyEXP[i] += hobbyEXPTemp[i];
            }
        }

        print("expCardList.Count: " + expCardList.Count);

        // Cards are handed out one every 0.5 s. When all six slots are busy (99), the loop waits
        // and tries again, so more than six gains reuse the slots of finished cards.
        while (true)
        {
            if (expCardList.Count == 0) break;

            int nextSlot = GetNextOpenOrCompleteSlot();

            if (nextSlot != 99)
            {
                expSlotStatus[nextSlot] = 1;

                StartCoroutine(ShowExpCard(nextSlot, expCardList[0]));

                expCardList.RemoveAt(0);

                yield return new WaitForSeconds(.5f);
            }
            else
            {
                yield return new WaitForSeconds(.5f);
            }
        }

        // Waits until no slot is still animating, then shows the confirm button that leads to
        // EndOfDayNext.
        while (true)
        {
            bool canProceed = true;

            for (int i = 0; i < 6; i++)
            {
                if (expSlotStatus[i] == 1)
                {
                    canProceed = false;
                }
            }

            if (canProceed) break;
            yield return new WaitForSeconds(.1f);
        }

        bEndOfDayConfirm.SetActive(true);

        //Select the button
        eventSystem.SetSelectedGameObject(null);
        eventSystem.SetSelectedGameObject(bEndOfDayConfirm);
    }

    IEnumerator ShowExpCard(int slot, ExpCard e)
    {
        print("ShowExpCard   slot:" + slot + "  e.type:" + e.type + "   e.id:" + e.id);

        // The card is hidden while its text, bar and image are filled in.
        expCard[slot].SetActive(false);

        float percent = 0;
        int percentFinal = 0;

        if (e.type == "Townsfolk")
        {
            // Total minus today's gain gives the level and progress before the gain. The bar
            // starts at remainder over cap, rounded to a percent: for example, remainder 1 of cap
            // 7 gives 14%.
            HeartExpPackage heartExpPackage = GetHeartExpPackage(townsfolkHeartEXP[e.id] - townsfolkHeartEXPTemp[e.id]);

            txtEXPCardName[slot].text = GetTownsfolkName(e.id);
            txtEXPCardLevel[slot].text = "Lv." + heartExpPackage.level;

            percent = Mathf.Round(((float)heartExpPackage.remainder / heartExpPackage.cap) * 100f);

            percentFinal = (int)percent;

            txtEXPCardPercent[slot].text = percentFinal + "%";
            expCardBar[slot].localScale = new Vector3(((float)percentFinal / 100), 1, 1);

            expCardImage[slot].sprite = townsfolkSprite[e.id];
            expCardImage[slot].SetNativeSize();

            expCard[slot].SetActive(true);
            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);

            yield return new WaitForSeconds(0.4f);

            HeartExpPackage finalPackage = GetHeartExpPackage(townsfolkHeartEXP[e.id]);

            print("FinalPackage:    level:" + finalPackage.level + "remainder:" + finalPackage.remainder + " cap:" + finalPackage.cap);

            // For each level gained, the bar fills from its current percent to 100, with a tick
            // every 4%. The level then goes up by one, a sound and the shake animation play, and
            // the bar drops back to 0.
            while (finalPackage.level > heartExpPackage.level)
            {
                while (percentFinal < 100)
                {
                    percentFinal += 1;

                    if (percentFinal % 4 == 0) audio.PlayOneShot(expTick, MenuScript.soundEffectsVolume);

                    expCardBar[slot].localScale = new Vector3(percentFinal / 100f, 1, 1);
                    txtEXPCardPercent[slot].text = percentFinal + "%";

                    yield return new WaitForSeconds(.005f);
                }

                yield return new WaitForSeconds(.1f);

                audio.PlayOneShot(levelupSound, MenuScript.soundEffectsVolume);

                heartExpPackage.level++;
                txtEXPCardLevel[slot].text = "Lv." + heartExpPackage.level;

                percentFinal = 0;
                expCardBar[slot].localScale = new Vector3(percentFinal / 100f, 1, 1);


                //play anim
                expCard[slot].GetComponent<Animation>().Play("expCardShake");
            }

            // After any level-ups, the bar's target is the progress within the final level.
            percent = Mathf.Round(((float)finalPackage.remainder / finalPackage.cap) * 100f);
        }
        else
        {
            // The hobby branch works like the townsfolk branch, using hobbyEXP, the hobby names
            // and the hobby sprites.
            HeartExpPackage heartExpPackage = GetHeartExpPackage(hobbyEXP[e.id] - hobbyEXPTemp[e.id]);

            txtEXPCardName[slot].text = GetHobbyName(e.id);
            txtEXPCardLevel[slot].text = "Lv." + heartExpPackage.level;

            percent = Mathf.Round(((float)heartExpPackage.remainder / heartExpPackage.cap) * 100f);

            percentFinal = (int)percent;

            txtEXPCardPercent[slot].text = percentFinal + "%";
            expCardBar[slot].localScale = new Vector3(((float)percentFinal / 100), 1, 1);

            expCardImage[slot].sprite = hobbySprite[e.id];
            expCardImage[slot].SetNativeSize();

            expCard[slot].SetActive(true);

            audio.PlayOneShot(clickSelect, MenuScript.soundEffectsVolume);

            yield return new WaitForSeconds(.4f);

            HeartExpPackage finalPackage = GetHeartExpPackage(hobbyEXP[e.id]);

            print("FinalPackage:    level:" + finalPackage.level + "remainder:" + finalPackage.remainder + " cap:" + finalPackage.cap);

            while (finalPackage.level > heartExpPackage.level)
            {
                while (percentFinal < 100)
                {
                    percentFinal += 1;

                    if (percentFinal % 4 == 0) audio.PlayOneShot(expTick, MenuScript.soundEffectsVolume);

                    expCardBar[slot].localScale = new Vector3(percentFinal / 100f, 1, 1);
                    txtEXPCardPercent[slot].text = percentFinal + "%";

                    yield return new WaitForSeconds(.005f);
                }

                yield return new WaitForSeconds(.1f);

                audio.PlayOneShot(levelupSound, MenuScript.soundEffectsVolume);

                heartExpPackage.level++;
                txtEXPCardLevel[slot].text = "Lv." + heartExpPackage.level;

                percentFinal = 0;
                expCardBar[slot].localScale = new Vector3(percentFinal / 100f, 1, 1);


                //play anim
                expCard[slot].GetComponent<Animation>().Play("expCardShake");
            }

            percent = Mathf.Round(((float)finalPackage.remainder / finalPackage.cap) * 100f);
        }

        int percentFinal2 = (int)percent;

        //Count up animation
        print("e.id: " + e.id + "  percentFinal2: " + percentFinal2);
        // Counts up to the final percent, with a tick every 7%. If no level was gained and the
        // final percent is not above the starting one, the bar does not move.
        while (percentFinal < percentFinal2)
        {
            percentFinal += 1;

            if (percentFinal % 7 == 0) audio.PlayOneShot(expTick, MenuScript.soundEffectsVolume);

            expCardBar[slot].localScale = new Vector3(percentFinal / 100f, 1, 1);
            txtEXPCardPercent[slot].text = percentFinal + "%";

            yield return new WaitForSeconds(0.01f);
        }

        yield return new WaitForSeconds(0.5f);

        // Status 2 marks the slot as finished, so EndOfDay's wait can end and
        // GetNextOpenOrCompleteSlot may give the slot to a new card.
        expSlotStatus[slot] = 2;
    }

    /// <summary>
    /// Returns the first free slot (status 0), or else the first finished slot (status 2), or 99
    /// when all six are still animating.
    /// </summary>
    int GetNextOpenOrCompleteSlot()
    {
        int slot = 99;
        bool foundSlot = false;

        for (int k = 0; k < 6; k++)
        {
            if (expSlotStatus[k] == 0)
            {
                slot = k;

                foundSlot = true;
                break;
            }
        }

        if (!foundSlot)
        {
            for (int k = 0; k < 6; k++)
            {
                if (expSlotStatus[k] == 2)
                {
                    slot = k;

                    foundSlot = true;
                    break;
                }
            }
        }

        return slot;
    }

    HeartExpPackage GetHeartExpPackage(int exp)
    {
        // Each level costs one EXP more than the one before it, starting at 5. For example, exp 12
        // becomes 12 - 5 = 7 at level 2, then 7 - 6 = 1 at level 3; 1 is less than 7, so the
        // result is level 3, remainder 1, cap 7. exp 0 gives level 1, remainder 0, cap 5.
        int lvl = 1;
        int cap = 5;

        while (exp - cap >= 0)
        {
            exp -= cap;
            lvl += 1;
            cap += 1;
        }

        return new HeartExpPackage(lvl, exp, cap);
    }


    IEnumerator Blink()
    {
        blinkObj.gameObject.SetActive(false);

        while (true)
        {
            // The integer Random.Range returns 5 to 14, so the wait between blinks is 1.25 to 3.5
            // s; each blink lasts 0.15 s, and the loop runs until the coroutine is stopped.
            yield return new WaitForSeconds(Random.Range(5, 15) * .25f);
            blinkObj.gameObject.SetActive(true);
            yield return new WaitForSeconds(.15f);
            blinkObj.gameObject.SetActive(false);
        }




    }

    IEnumerator ShowDialogue(string s)
    {
        // The text is hidden while it is replaced, and the 0.1 s wait that follows gives
        // TextMeshPro time to update textInfo.
        txtDialogueText.gameObject.SetActive(false);

        txtDialogueText.text = s;

        yield return new WaitForSeconds(0.1f);

        int totalVisibleCharacters = txtDialogueText.textInfo.characterCount;


        print(s);
        showingDialogue = true;

        mouth.gameObject.SetActive(false);

        int counter = 0;

        // maxVisibleCharacters is set to 200 and then lowered to counter in the first pass of the
        // loop, so the text types out from nothing.
        txtDialogueText.maxVisibleCharacters = 200;


        print("totalVisibleCharacters: " + totalVisibleCharacters);
        totalVisibleCharacters = txtDialogueText.textInfo.characterCount;
        print("totalVisibleCharacters: " + totalVisibleCharacters);
        totalVisibleCharacters = txtDialogueText.textInfo.characterCount;
        print("totalVisibleCharacters: " + totalVisibleCharacters);
        totalVisibleCharacters = txtDialogueText.textInfo.characterCount;

        txtDialogueText.gameObject.SetActive(true);

        print("totalVisibleCharacters: " + totalVisibleCharacters);

        // One more character is shown every 0.04 s. A pop sound picked from the first three clips
        // plays on every second step, and the mouth toggles on every fourth step.
        while (true)
        {
            txtDialogueText.maxVisibleCharacters = counter;

            if (counter % 2 == 0) audio.PlayOneShot(dialoguePopSound[Random.Range(0, 3)], MenuScript.soundEffectsVolume);

            if (counter % 4 == 0)
            {
                if (mouth.gameObject.activeSelf)
                {
                    mouth.gameObject.SetActive(false);
                }
                else
                {
                    mouth.gameObject.SetActive(true);
                }
            }


            // The loop ends only after counter has reached a character count that is not zero.
            if (counter >= txtDialogueText.textInfo.characterCount)
            {
                if (txtDialogueText.textInfo.characterCount != 0) break;
            }

            counter += 1;

            yield return new WaitForSeconds(0.04f);
        }

        showingDialogue = false;

        // For a question, the Yes button is selected and the flag is cleared; otherwise the
        // continue arrow is shown.
        if (question)
        {
            question = false;
            eventSystem.SetSelectedGameObject(null);
            eventSystem.SetSelectedGameObject(buttonYes);
        }
        else
        {
            Dialogue_Arrow.SetActive(true);
        }

        mouth.gameObject.SetActive(false);
    }

    Sprite GetItemSprite(int id)
    {
        Sprite s;

        if (id < 100)
        {
            // Item IDs start at 1, so ID 1 uses itemSprite[0].
            s = itemSprite[id - 1];
        }
        else
        {
            s = itemSprite[id - 1];
        }


        return s;
    }
}
