/*
 * Holds static line pools for the player's speech bubble; Dialogues_Player draws one entry at
 * random per line. A '*' splits a line into steps shown one after another, '#' is replaced by a
 * clicker's name, and '\n' breaks a line inside one step.
 */
using UnityEngine;


public class Dialogues_AllLines  {
	/// <summary>
	/// Base pool for random idle lines, drawn only once the highest level reached is 3 or more.
	/// </summary>
	public static string[] RANDOM_TEXTS = new string [] {
	"What comes first, The idler or the idling?",
	"I think I found the truth of the universe.*Wait, no.. I'm just sleepy.",
	"Clicker Games, Clicker Games, Clicker Games...*I will rule them all!",
	"The Idling Masters are teaching me very well."};

	/// <summary>
	/// Added at highest level 3 or more, which always holds when the random pool is built.
	/// </summary>
	public static string[] RANDOM_TEXTS_AFTER_LVL_3 = new string [] {
	"My cup if half empty and half filled.",
	"I'm the Chosen One, I can do it!",
	"Open the game, updgrade stuff, go idling with style.\nThat's my life!",
	"Is that a super human?\nNeh.. just a Spacegull",
	"More Minions I have, more I forget about tapping.."};

	/// <summary>
	/// Added when the highest level reached is above 4, so from 5 on.
	/// </summary>
	public static string[] RANDOM_TEXTS_AFTER_LVL_4 = new string [] {
	"That Nats is annoying, but useful for sure.",
	"Stop moving those arms Nats, OMG",
	"Let's do it, Let's do it!",
	"Boosting makes me feel good!"};

	/// <summary>
	/// Added when the highest level reached is above 6, so from 7 on.
	/// </summary>
	public static string[] RANDOM_TEXTS_AFTER_LVL_6 = new string [] {
	"I saw Stephan Furry scoring a triple from Jupiter",
	"How many goals will score Nessy today?",
	"So, jumping into a tube seems to be a fast transport method",
	"I idle, therefore I am",
	"Are blackholes incremental games of sucking matter and light?",
	"Ohmmmmmmmm",
	"I need more...\nI need mooooreee......",
	"Some SpecialSkills last longer if their clickers have Boosts done"};

	/// <summary>
	/// Added when the highest level reached is above 9, so from 10 on.
	/// </summary>
	public static string[] RANDOM_TEXTS_AFTER_LVL_10 = new string [] {
	"I can skip ads using Nats Golden Statue",
	"The golden rule of Idling?*Never of stop doing it!"};

	/// <summary>
	/// Used on every clicker discovery; each entry has a '#' for the clicker's name and a '*' step
	/// break.
	/// </summary>
	public static string[] RANDOM_TEXTS_CLICKER_DISCOVERED = new string [] {
	"I Discovered #!*Time to upgrade it to the sky!",
	"A new Clicker is Unlocked!*# will give me more idling powers!",
	"I found #.*Life is beautiful",
	"I just discovered #.*I wonder what's next..."};

	/// <summary>
	/// Used on boosts while the highest level is 3 or lower; entries without '#' pass through the
	/// name replacement unchanged.
	/// </summary>
	public static string[] RANDOM_TEXTS_CLICKER_BOOSTED = new string [] {
	"Going Slow?\nTry to Boost Clickers!!",
	"Now # feels more powerful!",
	"Yeah!",
	"Gimme Power, Gimme!",
	"Moree.. Moreeeeeee",
	"Boosting Makes me feel good"};



	/// <summary>
	/// Skin pools: the one matching the selected skin is added five times to the random pool,
	/// weighting the draw toward it.
	/// </summary>
	public static string[] RANDOM_TEXTS_Corgi = new string [] {
		"Woof Woof",
		"Tap Woof Tap,\nPet me please!"};

	public static string[] RANDOM_TEXTS_Mushy = new string [] {
		"Zzzzzzzzzzzz......",
		"Don't eat me, I'm poisonous."};

	public static string[] RANDOM_TEXTS_Eduardo = new string [] {
		"Quack Quack",
		"I'm working hard, very hard!",
		"Idling is the most difficult work in the world."};

	public static string[] RANDOM_TEXTS_Pistolero = new string [] {
		"Bang Bang",
		"I cannot put the bullet on idling",
		"I'm the fastest Tapper in the West"};




	/// <summary>
	/// Special-skill pools, chosen by the clicker's AvatarImage when a skill event passes its
	/// random roll.
	/// </summary>
	public static string[] RANDOM_TEXTS_Skill_PowerCake = new string[]{
		"I feel like a Plumber",
		"Super Idle World!",
		"It's a PowerCake?\nI tought it was a Mushroom"};

	public static string[] RANDOM_TEXTS_Skill_FortuneCat = new string[]{
		"Meow Meow Meow",
		"I love cats!",
		"Oh Meow God"};

	public static string[] RANDOM_TEXTS_Skill_CoffeeCards = new string[]{
		"Caffeine is never too much Caffeine",
		"I love Ultra Black Strong Power Mighty Coffee",
		"Faster Faster!!!"};

	public static string[] RANDOM_TEXTS_Skill_ZombiesIncoming = new string[]{
		"Zombies are coming!",
		"Tap the damn Zombies"};

	public static string[] RANDOM_TEXTS_Skill_FlashSales = new string[]{
		"I love sales!",
		"The problem with sales is that I would love to have a bottomless wallet",
		"Flash Sales!"};

	/// <summary>
	/// Tutorial hints shown on a first run (no prestiges yet) at sub-levels 4, 18, 25 and 30
	/// respectively.
	/// </summary>
	public static string[] TEXT_GO_REACH_LEVEL2 = new string [] {
		"Reach Level 2 to Unlock\nYour First Clicker Game"};
	
	public static string[] TEXT_KEEP_UNLOCKED_CLICKERS = new string [] {
		"Keep Unlocking Clickers to Improve your Earnings"};
	
	public static string[] TEXT_BUY_MINIONS_TO_AUTOCOLLECT = new string [] {
		"Clickers will autocollect if you buy Minions.*They autocollect even if you close the game!"};

	/// <summary>
	/// Two entries, so the sub-level 30 hint is drawn at random like the other pools.
	/// </summary>
	public static string[] TEXT_SUPERTRAINING = new string [] {
		"Trainings 15/15 are\nSuper Final Trainings*They cost more to be beaten!",
		"Trainings 15s are Most Difficult ones.*But I will Level Up after this!"};
}
