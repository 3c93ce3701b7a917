/*
 * A card display for this game that adds nothing to FENRARIXCardDisplay besides a public
 * constructor.
 */
using UnityEngine;
using ZalsaVia.Patterns;
using fenrarix.card;

namespace fenrarix.dummy.card
{
    public class DummyCardDisplay : FENRARIXCardDisplay
    {
        public DummyCardDisplay()
        {
        }
    }
}
