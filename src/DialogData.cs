/*
 * Fills a fixed table of 32 DialogDef entries, each built with its own slot index first, then its
 * lines in display order, then a key string. EventData ties a pickup to its text only by passing
 * one of these indices as the second EventDef argument. Every slot from 0 to 31 is assigned, so
 * any index in range finds an entry.
 */
using UnityEngine;

public class DialogData
{
	/// <summary>
	/// The length must stay above the highest index assigned below; a larger index would throw
	/// IndexOutOfRangeException as soon as DialogData is constructed.
	/// </summary>
	public DialogDef[] dialogData = new DialogDef[32];
	
	public DialogData()
	{
		/// Bosses
		dialogData[0] = new DialogDef(0, new string[] {"Oi! So you must be the one me gobs 'ave told me about?",
	"Lessee what ya got, wee man! Do your worst!" }, "dialogue_ogre");
	
		dialogData[1] = new DialogDef(1, new string[] {
		"Screeeeeeeeech! You'll never get past me, puny hero.",
	"I'll turn you into some nice hero guano! Screeeeeeeech!" }, "dialogue_bat");
	
		dialogData[2] = new DialogDef(2, new string[] {
		"Oh, you're a cute hero! I am the beautiful Ooze Queen.",
	"I'm going to enjoy eating you!" }, "dialogue_ooze");
	
		dialogData[3] = new DialogDef(3, new string[] {
		"You am hero? Me no like heroes...",
	"Me no like YOU! Me crush you!!" }, "dialogue_swamp");
	
		dialogData[4] = new DialogDef(4, new string[] {
		"You've been a thorn in my master's side, little hero.",
	"Your quest ends here. None shall pass!" }, "dialogue_knight");
	
		// Slots 5, 6, 7 and 15 share the lich key; this three-line entry is the longest of the
		// boss entries.
		dialogData[5] = new DialogDef(5, new string[] {
		"Hisssss! How did you defeat my Demon Knight?!",
	"You're not worthy enough to face me, yet!",
		"See if you can best THIS challenge, fool! Muhahaha!" }, "dialogue_lich");

		dialogData[6] = new DialogDef(6, new string[] {
		"Noooooooooooooooooooooo! ... ",
	".. but can you do it again?" }, "dialogue_lich");
		
		// Written out of numeric order among the lich entries, yet its slot and first argument
		// still agree at 15.
		dialogData[15] = new DialogDef(15, new string[] {
		"Hisssss! You are one pesky little nuisance!",
	"Prepare to diiiiieee!" }, "dialogue_lich");

		dialogData[7] = new DialogDef(7, new string[] {
		"Nooooo! Where did you find that ...! Arrghhhh!" }, "dialogue_lich");
		
		// Found loot
		dialogData[8] = new DialogDef(8, new string[] {
		"If you are reading this, it means I have perished in great peril.", "I bequeath to you, the fine reader, my prized possession.", "<Found a Star Chunk.>" }, "dialogue_note");

		// Event 3 shows this while granting spell 3; the bracketed line is the only place the
		// reward is named, so it must be kept in step with that EventContents by hand.
		dialogData[9] = new DialogDef(9, new string[] {
		"Fireball (Fi-er-bal) - Summons a fiery ball of flamey blazey goodness.", "<Found Fireball spell.>" }, "dialogue_magic");

		// Event 6 grants 10000 gold with this text, and the bracketed figure repeats that amount.
		dialogData[10] = new DialogDef(10, new string[] {
		"Dearest Hero who is reading this. Congratulations on not dying yet.", "I fear I shan't make it. My research has shown the Lich has a weakness to ...",
	" ... cherished memories. I'm not sure what to make of it. All the best.", "<Found 10,000 Gold.>" }, "dialogue_note");

		// Event 0 grants item 20 with a quantity of 5, matching the five bombs named in the last
		// line.
		dialogData[11] = new DialogDef(11, new string[] {
		"Hero...! I hope you... do better than me...",	" Please, take this...", "<Found 5 bombs.>" }, "dialogue_loot");

		// Event 1 pairs this with spell 1.
		dialogData[12] = new DialogDef(12, new string[] {
		"<Looks to be a page out of a magic spell book.>", "...", "<Found Magic Missile spell.>" }, "dialogue_magic");

		// Event 2 shows this single line while granting item 4 once.
		dialogData[13] = new DialogDef(13, new string[] {
		 "<Found an Elixir.>" }, "dialogue_loot");

		// Event 4 grants 5000 gold, the amount written here.
		dialogData[14] = new DialogDef(14, new string[] {
		 "<Found 5000 Gold.>" }, "dialogue_loot");

		// Event 7 pairs this with key item 1; none of these lines names the item.
		dialogData[16] = new DialogDef(16, new string[] {
		 "I did my best to train beasts for battle...*cough*...", "I failed, hero, but you cannot...!" }, "dialogue_loot");

		// Event 8 grants key item 3 with this text, and only after one loop.
		dialogData[17] = new DialogDef(17, new string[] {
		 "<Among the remains, you find a shiny metal whistle.>" }, "dialogue_loot");

		// Event 9 grants key item 2 with this text.
		dialogData[18] = new DialogDef(18, new string[] {
		 "<As the Lich perishes, a key appears! It pulses gently with strange power.>" }, "dialogue_loot");

		// Event 10 grants key item 0 with this text, in Hero mode only.
		dialogData[19] = new DialogDef(19, new string[] {
		 "Hero, you are brave. You face... an incredible challenge...", "Take this for your spoils. May it serve you better than I!",
			"..." }, "dialogue_loot");
		
		// Event 11 grants key item 7 here, the item BonusData requires for its first bonus.
		dialogData[20] = new DialogDef(20, new string[] {
		 "<You catch a glimpse of something metallic on the muddy floor of the swamp.>", "<You stoop to pick it up. It's remarkable you could see it at all!>"
		}, "dialogue_loot");
		
		// Event 12 grants key item 8, required by the second bonus in BonusData.
		dialogData[21] = new DialogDef(21, new string[] {
		 "<You spot an impressive golden pendant and find yourself drawn to its beauty.>"	
		}, "dialogue_loot");
		
		// Event 13 uses this note with null contents, so showing the text is all it does.
		dialogData[22] = new DialogDef(22, new string[] {
		  "<You find a hastily scrawled note amongst the stones.>",
		 "I face the Ooze Queen, in hopes of ending that horror once and for all...",
		 "If you find this, I have fallen. But hope is not extinguished...",
		 "Face her, and untold power may be yours."
		}, "dialogue_loot");
		
		// No entry in EventData points at this slot; it shares the ooze key with slot 2.
		dialogData[23] = new DialogDef(23, new string[] {
		 "You'll make an adorable, yummy supper!", "My minions and I will see to you, little hero!"
		}, "dialogue_ooze");
		
		// Event 14 grants key item 9 here once events 0 and 1 are listed as required.
		dialogData[24] = new DialogDef(24, new string[] {
		 "<You find a spyglass along the path, weathered by time and many travels.>"
		}, "dialogue_loot");
		
		// Entries 25 to 31 are referenced by events 15 to 21 in order; all but 27 (a map find) are
		// grandpa notes.
		dialogData[25] = new DialogDef(25, new string[] {
		 "Dash, take care crossing the goblin hills!",
		"The Goblin King has united his armies to serve the Lich. It's more dangerous than ever!",
		 "I've left you a care package. I'll scout ahead, but please, be careful!",
		 "-Love, Grandpa"
		}, "dialogue_note");
		
		dialogData[26] = new DialogDef(26, new string[] {
		 "I'm clearing the path for you up ahead, Dash! Beware the dangers to come!",
		"This Forest is very old, and full of spirits. You never know what you'll find if you search hard enough.", 
		 "Heroes have to stay healthy! Be sure to have this nice, warm drink.",
		 "-Love, Grandpa"
		}, "dialogue_note");
		
		// Event 17 grants key item 14 alongside this text.
		dialogData[27] = new DialogDef(27, new string[] {
		 "<On the floor of the Forest, you find a map.>",
		 "<What secrets might it contain? What adventures might await?>"
		}, "dialogue_loot");
		
		dialogData[28] = new DialogDef(28, new string[] {
		 "Dash, I had to fight off plenty of oozes to leave this for you. I'll bet you could use it about now!",
		 "Blue oozes are vulnerable to magic. Hit 'em with spells or magic weapons.",
		 "And be careful in these caves!"
		}, "dialogue_note");
		
		dialogData[29] = new DialogDef(29, new string[] {
		 "Hope you brought your boots, Dash! And some potions or items...",
		"Rumor has it there's a monster living deep in the swamp. I don't know about that, but the Marsh is a nasty place.", 
		 "Be safe, grandson!"
		}, "dialogue_note");
		
		dialogData[30] = new DialogDef(30, new string[] {
		 "The Castle is home to the Demon Knight, the most dangerous servant of the Lich.",
		"Don't worry, I'm camped out somewhere safe. You should be prepare to face dark knights, ogres, even dragons.",
		 "Hold fast and stand tall, Dash! The battle is only harder from here."
		}, "dialogue_note");
		
		dialogData[31] = new DialogDef(31, new string[] {
		 "I dare not go further, Dash. The risk is too great.",
		"I hope this note finds you well and that this item can help you surmount this challenge.", 
		 "Fight for the kingdom, grandson! I believe in you!"
		}, "dialogue_note");
	}
}
