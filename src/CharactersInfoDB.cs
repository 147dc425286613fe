/*
 * Holds the character roster set in the inspector and answers store, unlock and prize-machine
 * questions about it. Init must run first: it publishes the static Instance and, when
 * useRemoteOrder is set, may replace scrollOrder with a remote order. Every query walks
 * scrollOrder. Characters in charactersForTotalDunks are priced in dunks, and the like character,
 * the lords-of-gravity character and Lion are kept out of the prize-machine set. Unlock state is
 * read from PlayerData on each call, so results change as the player unlocks characters.
 */
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class CharactersInfoDB : DBClass
{
    public const CharacterType DEFAULT_CHARACTER = CharacterType.Lion;

    [SerializeField] bool useRemoteOrder = true;
    [SerializeField] List<CharacterType> scrollOrder;
    [SerializeField] CharacterType characterForLike;
    [SerializeField] CharacterType lordsOfGravityCharacter;
    [SerializeField] List<CharacterForDunks> charactersForTotalDunks;

    public static CharactersInfoDB Instance;

    public override void Init()
    {
        Instance = this;
        if (useRemoteOrder)
        {
            // A remote order whose IsValid is false leaves the inspector scrollOrder in place. A
            // valid order holds only the names this build knows.
            RemoteMascotsOrder remoteMascotsOrder = new RemoteMascotsOrder();
            if (remoteMascotsOrder.IsValid)
                scrollOrder = remoteMascotsOrder.Data;
        }
    }

    public List<CharacterType> GetCharactersOrderInStore()
    {
        // Once every prize-machine character is unlocked, the dunk-priced characters are listed
        // too. The list returned is scrollOrder itself, so a caller's changes would alter it.
        if (AreAllCharactersFromPrizeMachineUnlocked())
        {
            return scrollOrder;
        }

        // Works on a copy so scrollOrder is untouched. Remove drops only the first occurrence of
        // each dunk-priced character.
        List<CharacterType> characters = new List<CharacterType>(scrollOrder);

        foreach (var forDunk in charactersForTotalDunks)
        {
            characters.Remove(forDunk.character);
        }

        return characters;
    }

    public CharacterType GetCharacterForLike()
    {
        return characterForLike;
    }

	public CharacterType GetLordsOfGravityCharacter()
    {
        return this.lordsOfGravityCharacter;
    }

    public List<CharacterType> GetCharactersForTotalDunks()
    {
        List<CharacterType> characters = new List<CharacterType>();
        foreach (var forDunk in charactersForTotalDunks)
        {
            characters.Add(forDunk.character);
        }

        return characters;
    }

    public int GetCharacterPriceInDunksFor(CharacterType character)
    {
        // Characters with no dunk entry get 0. This includes characters missing from the roster
        // entirely.
        CharacterForDunks info = charactersForTotalDunks.FirstOrDefault((x) => x.character == character);
        if (info != null)
        {
            return info.neededDunks;
        }

        return 0;
    }

    public List<CharacterType> GetCharacterAvailableInPrizeMachine()
    {
        List<CharacterType> characters = new List<CharacterType>();
        // Example: with order [Lion, A, B, C], like character A and C priced in dunks, the result
        // is [B].
        foreach (CharacterType character in scrollOrder)
        {
            if (character == lordsOfGravityCharacter)
            {
                continue;
            }

            if (character == characterForLike)
            {
                continue;
            }

            if (character == CharacterType.Lion)
                continue;

            CharacterForDunks forDunks = charactersForTotalDunks.FirstOrDefault((x) => x.character == character);
            if (forDunks == null)
            {
                characters.Add(character);
            }
        }

        return characters;
    }

    public bool AreAllCharactersFromPrizeMachineUnlocked()
    {
        bool allOpened = true;
        foreach (CharacterType character in scrollOrder)
        {
            if (character == lordsOfGravityCharacter)
            {
                continue;
            }

            if (character == characterForLike)
            {
                continue;
            }

            if (character == CharacterType.Lion)
                continue;

            CharacterForDunks forDunks = charactersForTotalDunks.FirstOrDefault((x) => x.character == character);
            if (forDunks == null)
            {
                // Only characters not priced in dunks are checked. If no candidates remain,
                // allOpened stays true.
                allOpened &= Singleton<PlayerData>.Instance.IsCharacterUnlocked(character);
            }
        }

        return allOpened;
    }

    public bool AreAllCharactersUnlocked()
    {
        bool allOpened = true;
        foreach (CharacterType character in scrollOrder)
        {
            if (character == lordsOfGravityCharacter)
            {
                continue;
            }

            if (character == characterForLike)
            {
                continue;
            }

            // Unlike the prize-machine check, Lion and dunk-priced characters count here.
            allOpened &= Singleton<PlayerData>.Instance.IsCharacterUnlocked(character);
        }

        return allOpened;
    }

    public bool IsCharacterAvailable(CharacterType type)
    {
        // Rebuilds the store list on every call. A dunk-priced character therefore counts as
        // available only once all prize-machine characters are unlocked.
        return GetCharactersOrderInStore().Exists(x=>x == type);
    }

    public int GetUnlockedCharactersCount()
    {
        int count = 0;
        // Counts every entry in scrollOrder, including the like and lords-of-gravity characters,
        // and a duplicated entry counts twice.
        foreach (var character in scrollOrder)
        {
            if (Singleton<PlayerData>.Instance.IsCharacterUnlocked(character))
            {
                count++;
            }
        }
        return count;
    }
    /// <summary>
    /// Inspector entry pairing a character with the dunk total needed to unlock it.
    /// </summary>
    [System.Serializable]
    class CharacterForDunks
    {
        public CharacterType character;
        public int neededDunks;
    }
}
