using System;
using UnityEngine;
using Xunit;
using static TestGame;

public class PetCharmTests
{
    // Boots, sets the player up and opens the player panel on the pets tab, as its tab button does.
    static CmpPets OpenPetsTab(Action<PlayerDef> player)
    {
        Boot();
        player(Player);
        ShowTab(E.PlayerTabs.Pets);
        Step();
        return Find<CmpPets>("panelPlayer/containerMain/containerActive/cmpPets");
    }

    // The equip button buys an unowned pet with gold, then equips it, then unequips it; a pet
    // the player can't afford opens the not-enough-gold popup and stays unowned.
    [Fact]
    public void EquipPetButtonBuysEquipsAndUnequips()
    {
        CmpPets tab = OpenPetsTab(p => { p.level = 10; PM.IncreaseCurrency(E.Currency.Gold, 1500); });
        ButtonEquipPet equip = Find<ButtonEquipPet>("buttonEquip", tab);
        PetInfo pets = Player.PetInfo;

        equip.OnClick(); // the Fairy (pet 0, 1000 gold), shown first
        Assert.Equal(1, pets.petLevels[0]);
        Assert.Equal(500, Player.CurrencyGold);
        Assert.Equal(-1, pets.CurPet);
        equip.OnClick();
        Assert.Equal(0, pets.CurPet);
        Assert.Equal("Unequip", Text(equip, "labelEquip"));
        equip.OnClick();
        Assert.Equal(-1, pets.CurPet);

        Find<ButtonSelectPet>("containerPetSelect/cmpPetIcon2", tab).OnClick(); // the Bear, 1500 gold
        Assert.Equal("Bear", Text(tab, "containerPetInfo/labelName"));
        equip.OnClick();
        Assert.Equal(0, pets.petLevels[2]);
        Assert.Equal(500, Player.CurrencyGold);
        Assert.Equal("Need Gold", Title("Confirmation"));
    }

    // The upgrade button spends pet orbs for the next level once the pet has its xp; short of
    // orbs it opens the not-enough-orbs popup. Get-orbs opens the premium shop on its orbs tab.
    [Fact]
    public void UpgradePetSpendsOrbsAndGetOrbsOpensTheOrbShop()
    {
        CmpPets tab = OpenPetsTab(p => { p.PetInfo.petLevels[0] = 1; p.PetInfo.petXP[0] = 50; p.PetInfo.PetOrbs = 5; });
        ButtonUpgradePet upgrade = Find<ButtonUpgradePet>("containerUpgrade/buttonUpgrade", tab);
        PetInfo pets = Player.PetInfo;
        Assert.True(upgrade.gameObject.activeInHierarchy);

        upgrade.OnClick(); // level 1 to 2 costs 10 orbs
        Assert.Equal(1, pets.petLevels[0]);
        Assert.Equal("Need Orbs", Title("Confirmation"));

        PM.IncreaseCurrency(E.Currency.Orbs, 5);
        upgrade.OnClick();
        Assert.Equal(2, pets.petLevels[0]);
        Assert.Equal(0, pets.PetOrbs);
        Assert.Equal(0, pets.petXP[0]);
        Assert.False(upgrade.gameObject.activeInHierarchy); // the next level needs xp first

        Find<ButtonGetOrbs>("containerOrbs/buttonOrbs", tab).OnClick();
        Assert.Equal("Orbs 'n Tickets", Text(Game.PopupM.GetActivePopup(), "labelSubtitle"));
    }

    // A charm icon opens the charm popup; buying takes the gold and turns the charm on, the
    // toggle turns it off and on; only a charm that is on shortens the pet's time between actions
    // and adds to its values. Short of gold, or below the charm's pet level, nothing is bought.
    [Fact]
    public void CharmsAreBoughtAndToggledAndChangeThePet()
    {
        CmpPets tab = OpenPetsTab(p => { p.PetInfo.petLevels[0] = 1; p.PetInfo.CurPet = 0; PM.IncreaseCurrency(E.Currency.Gold, 800); });
        PetInfo pets = Player.PetInfo;
        Assert.Equal(12f, Game.PetM.GetPetCooldown(true));

        Find<ButtonSelectCharm>("containerCharms/cmpPetCharmIcon0/spriteIcon", tab).OnClick(); // Swift Charm, 500 gold, -1 s
        PopupPetCharm popup = Game.PopupM.GetActivePopup().GetComponent<PopupPetCharm>();
        Assert.True(Active(popup, "containerBG/container0"));
        Find<ButtonBuyCharm>("containerBG/container0/buttonBuy", popup).OnClick();
        Assert.Equal((int)E.ItemStatus.Bought, pets.petCharms[0]);
        Assert.Equal(300, Player.CurrencyGold);
        Assert.Null(Game.PopupM.GetActivePopup());
        Assert.Equal(11f, Game.PetM.GetPetCooldown(true));

        Find<ButtonSelectCharm>("containerCharms/cmpPetCharmIcon0/spriteIcon", tab).OnClick();
        popup = Game.PopupM.GetActivePopup().GetComponent<PopupPetCharm>();
        ButtonToggleCharm toggle = Find<ButtonToggleCharm>("containerBG/container1/buttonOkay", popup);
        toggle.OnClick();
        Assert.Equal((int)E.ItemStatus.Complete, pets.petCharms[0]);
        Assert.Contains("Off", Text(popup, "containerBG/container1/labelStatus"));
        Assert.Equal(12f, Game.PetM.GetPetCooldown(true));
        toggle.OnClick();
        Assert.Equal(11f, Game.PetM.GetPetCooldown(true));
        Game.PopupM.RemoveActivePopup();

        pets.petCharms[1] = (int)E.ItemStatus.Bought; // Healing Charm: heals 1 more
        Assert.Equal(2f, Game.PetM.GetPetValue(0, 1));

        Find<ButtonSelectCharm>("containerCharms/cmpPetCharmIcon2/spriteIcon", tab).OnClick(); // needs the Fairy at level 3
        popup = Game.PopupM.GetActivePopup().GetComponent<PopupPetCharm>();
        Assert.False(Active(popup, "containerBG/container0"));
        Assert.Equal("Requires Fairy level 3", Text(popup, "containerBG/container2/label"));
        Game.PopupM.RemoveActivePopup();

        pets.petCharms[1] = (int)E.ItemStatus.Locked;
        pets.petLevels[0] = 2;
        Find<ButtonSelectCharm>("containerCharms/cmpPetCharmIcon1/spriteIcon", tab).OnClick(); // 1000 gold, 300 held
        Find<ButtonBuyCharm>("containerBG/container0/buttonBuy", Game.PopupM.GetActivePopup()).OnClick();
        Assert.Equal((int)E.ItemStatus.Locked, pets.petCharms[1]);
        Assert.Equal(300, Player.CurrencyGold);
        Assert.Equal("Need Gold", Title("Confirmation"));
    }
}
