/*
 * Runs the start-up scenario with the server unavailable. The single ConnectionBroken warning is
 * answered with OK, and the run must still end with KONEC.
 */
using LoPolis.LoPolisMain.Strings;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// L1: zagon in preverjanje povezave.
    /// </summary>
    public class StartTests
    {
        [Fact]
        public void WithTheServerDownTheConnectionBrokenMessageShowsAndTheProgramExits()
        {
            string izpis = Zaslon.Pozeni("StartTests.BrezStreznika", brezStreznika: true);

            Assert.Contains("SPOROCILO " + Errors.Warning + ": " + Errors.ConnectionBroken, izpis);
            Assert.EndsWith("KONEC", izpis.Trim());
        }

        static void BrezStreznika()
        {
            Zaslon.Odgovarjaj(Zaslon.Sporocilo("OK"));
            Zaslon.ZaganjalnikMain();
        }
    }
}
