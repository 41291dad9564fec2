/*
 * Checks DbRecord2's lock: a first lock succeeds and reports no holder. A lock by another user
 * fails and reports the first user as holder, and a second Unlock throws UnlockRecordException.
 */
using LANLAVAN.BRAMENO.Fdt.DefaultContext;
using LANLAVAN.BRAMENO.Fdt.DefaultContext.Exceptions;
using OEMFDTContainer.Runtime;
using Xunit;

namespace LANLAVAN.BRAMENO.Fdt.Tests.DefaultContext
{
    public class DbRecord2Tests
    {
        [Fact]
        public void ASecondLockByAnotherUserIsRefusedAndNamesTheHolder()
        {
            // Locking needs nothing from the constructor's argument, so null is enough here.
            var record = new DbRecord2(null);
            var first = new UserInformation();

            Assert.True(record.Lock(first, out UserInformation holder));
            Assert.Null(holder);
            Assert.False(record.Lock(new UserInformation(), out holder));
            Assert.Same(first, holder);
        }

        [Fact]
        public void UnlockingTwiceThrows()
        {
            var record = new DbRecord2(null);
            record.Lock(new UserInformation(), out UserInformation holder);

            record.Unlock();

            Assert.Throws<UnlockRecordException>(() => record.Unlock());
        }
    }
}
