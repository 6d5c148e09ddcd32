/*
 * Checks Remote without a server: a wrong key or a wrong argument count must leave IsCorect false.
 * UporabPrijava must return null for arguments that do not describe a live launcher session.
 */
using Lorvinix.Remoting;
using Xunit;

namespace LoPolis.Tests
{
    /// <summary>
    /// Pravila knjiznice, ki ne potrebujejo streznika.
    /// </summary>
    public class RemoteTests
    {
        [Theory]
        [InlineData("Start", "LoPolis_1", "napacen kljuc")]
        [InlineData("1", "2", "3", "4", "5")]
        public void RemoteRefusesWrongKeyAndArgumentCount(params string[] args)
        {
            Remote r = new Remote(args, false);

            Assert.False(r.IsCorect);
            r.Dispose();
        }

        [Theory]
        [InlineData("a", "b", "c")]
        [InlineData("1", "x", "3", "0")]
        public void UporabPrijavaReturnsNullForArgumentsThatAreNotALiveLauncherSession(params string[] args)
        {
            Remote r = new Remote(args, false);

            // Both cases pass the same arguments to the constructor and to UporabPrijava.
            Assert.Null(r.UporabPrijava(args));
        }
    }
}
