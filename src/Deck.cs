/*
 * Pairs one skill with a list of block card type infos.
 */
using System.Collections.Generic;

public class Deck
{
    public Skill skill;
    public List<BlockCardTypeInfo> blocks = new List<BlockCardTypeInfo>();
    public Deck() { }
}
