/*
 * xUnit tests that pin down how OrderManager and JobManager behave. The OrderManager tests record
 * what an event handler sees, to show that AddOrder numbers IDs and stores an order before raising
 * OnOrderAdded. They also check exact customer matching and the price-times-quantity total. The
 * JobManager tests seed an item collection with a leftover string, so each loader must clear it
 * before filling it with reflection results. They then compare member names, a by-name property
 * set and the attribute text.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MyLib;
using Xunit;

namespace MyLib.Tests
{
    public class OrderManagerTests
    {
        private static Order NewOrder( string id, string customer, decimal price, int quantity )
        {
            Order order = new Order();
            order.OrderID = id;
            order.CustomerCode = customer;
            order.Price = price;
            order.Quantity = quantity;
            return order;
        }

        [Fact]
        public void AddOrderNumbersTheIdAndTellsListenersAfterStoring()
        {
            OrderManager manager = new OrderManager();
            ArrayList seen = new ArrayList();
            manager.OnOrderAdded += delegate( Order o )
            {
                // Invariant culture keeps the decimal printed as 7.50 rather than with a local
                // separator, and Contains shows whether the order was stored before the event
                // fired.
                seen.Add( o.OrderID + " " + manager.OrderList.Contains( o ) + " " + manager.GetTotalAmount().ToString( CultureInfo.InvariantCulture ) );
            };

            manager.AddOrder( NewOrder( "A", "C1", 2.50m, 3 ) );
            manager.AddOrder( NewOrder( "A", "C2", 1m, 1 ) );

            // Both orders arrive as A and leave as A(1) and A(2); the totals run 2.50*3 = 7.50,
            // then plus 1*1 = 8.50.
            Assert.Equal( new object[] { "A(1) True 7.50", "A(2) True 8.50" }, seen.ToArray() );
            Assert.Equal( 2, manager.OrderList.Count );
        }

        [Fact]
        public void GetOrderByCustomerMatchesTheExactCodeOnly()
        {
            OrderManager manager = new OrderManager();
            Order first = NewOrder( "A", "C1", 1m, 1 );
            manager.AddOrder( first );
            manager.AddOrder( NewOrder( "B", "C2", 1m, 1 ) );

            Assert.Equal( new object[] { first }, ArrayList.Adapter( manager.GetOrderByCustomer( "C1" ) ).ToArray() );
            // Differs from C1 only in case, so matching is case-sensitive.
            Assert.Empty( manager.GetOrderByCustomer( "c1" ) );
            Assert.Empty( manager.GetOrderByCustomer( "C3" ) );
        }

        [Fact]
        public void GetTotalAmountSumsPriceTimesQuantity()
        {
            OrderManager manager = new OrderManager();
            Assert.Equal( 0m, manager.GetTotalAmount() );

            manager.AddOrder( NewOrder( "A", "C1", 2.50m, 3 ) );
            manager.AddOrder( NewOrder( "B", "C2", 0.10m, 2 ) );
            // 2.50*3 = 7.50 plus 0.10*2 = 0.20 gives 7.70.
            Assert.Equal( 7.70m, manager.GetTotalAmount() );
        }
    }

    public class JobManagerTests
    {
        /// <summary>
        /// The leftover string lets a test tell a loader that replaces items from one that appends.
        /// </summary>
        private static ListBox.ObjectCollection FilledItems()
        {
            ListBox box = new ListBox();
            box.Items.Add( "old" );
            return box.Items;
        }

        private static string[] Names( ListBox.ObjectCollection items )
        {
            // Cast throws on any leftover string, so an uncleared collection fails here too.
            return items.Cast<MemberInfo>().Select( m => m.Name ).ToArray();
        }

        [Fact]
        public void LoadTypesReplacesTheItemsWithTheAssemblysTypes()
        {
            ListBox.ObjectCollection items = FilledItems();
            new JobManager().LoadTypes( typeof( Order ).Assembly, items );

            Assert.Equal<object>( typeof( Order ).Assembly.GetTypes(), items.Cast<object>() );
        }

        [Fact]
        public void LoadMembersReplaceTheItemsWithTheTypesMembers()
        {
            JobManager jobs = new JobManager();
            ListBox.ObjectCollection items = FilledItems();

            jobs.LoadProperties( typeof( Order ), items );
            Assert.Equal( new[] { "OrderID", "CustomerCode", "Price", "Quantity" }, Names( items ) );

            // The placeholder is put back before each load so every loader is tested for clearing.
            items.Add( "old" );
            jobs.LoadMethods( typeof( Customer ), items );
            Assert.Contains( "Test", Names( items ) );

            items.Add( "old" );
            jobs.LoadEvents( typeof( OrderManager ), items );
            Assert.Equal( new[] { "OnOrderAdded" }, Names( items ) );

            items.Add( "old" );
            jobs.LoadFields( typeof( OrderManager ), items );
            // Both private fields are expected, in this order.
            Assert.Equal( new[] { "_MyOrders", "_OnOrderAdded" }, Names( items ) );
        }

        [Fact]
        public void SetPropertyValueSetsByNameAndIgnoresAnUnknownName()
        {
            Order order = new Order();
            order.OrderID = "A";
            JobManager jobs = new JobManager();

            jobs.SetPropertyValue( order, "Quantity", 5 );
            // An unknown name must neither throw nor alter the order.
            jobs.SetPropertyValue( order, "Missing", "B" );

            Assert.Equal( 5, order.Quantity );
            Assert.Equal( "A", order.OrderID );
        }

        [Fact]
        public void GetCustomAttributeValueReadsCustomersDescriptions()
        {
            // Joining with a trailing empty string ends the text with a newline after the last
            // description line.
            string expected = string.Join( Environment.NewLine,
                "特性的值如下:--------------------------", "客户类", "测试方法", "自定义特性的测试方法", "" );

            Assert.Equal( expected, new JobManager().GetCustomAttributeValue() );
        }
    }
}
