using System;
using System.IO;
using LineData;
using Xunit;

namespace Line.Tests
{
    public class DataTests
    {
        [Fact]
        public void Smoke()
        {
            Assert.Equal(75, DataManager.VERSON_NO);
        }
    }
}
