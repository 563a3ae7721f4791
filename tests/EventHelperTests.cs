using System;

using CMS.CustomEventHandler;
using CMS.GlobalEventHelper;
using Xunit;

namespace CMS.Tests
{
    /// <summary>
    /// Loading: EventHelper creates the handlers of 002 from the assembly named by CMSCustomHandlersAssembly.
    /// </summary>
    public class EventHelperTests
    {
        [Fact]
        public void HandlersOfTheDefaultAssemblyAreCreated()
        {
            Assert.IsType<CustomDataHandler>(EventHelper.GetDataHandler());
            Assert.IsType<CustomSecurityHandler>(EventHelper.GetSecurityHandler());
            Assert.IsType<CustomExceptionHandler>(EventHelper.GetExceptionHandler());
        }


        [Fact]
        public void MissingHandlerClassThrowsApplicationException()
        {
            EventHelper.HandlersAssemblyName = "CMS.NoSuchHandlers";
            try
            {
                var ex = Assert.Throws<ApplicationException>(() => EventHelper.GetDataHandler());
                Assert.Equal("The class CustomDataHandler couldn't be loaded.", ex.Message);
            }
            finally
            {
                EventHelper.HandlersAssemblyName = null;
            }
        }
    }
}
