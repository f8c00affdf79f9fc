/*
 * Builds three orders through OrderManager, prints those for customer C1 and the summed total,
 * then points JobManager's reflection loaders at Order and prints what each one put into a single
 * ListBox item collection. Every load reuses that collection and replaces its contents, so each
 * Print has to follow its own load directly. Finally it sets a property on a stored order by name
 * and prints the custom-attribute text.
 */
using System;
using System.Windows.Forms;
using MyLib;

namespace Example
{
    class Program
    {
        static Order NewOrder( string id, string customer, decimal price, int quantity )
        {
            Order order = new Order();
            order.OrderID = id;
            order.CustomerCode = customer;
            order.Price = price;
            order.Quantity = quantity;
            return order;
        }

        static void Print( string title, ListBox.ObjectCollection items )
        {
            Console.WriteLine( title + ":" );
            foreach ( object item in items )
                Console.WriteLine( "  " + item );
        }

        static void Main()
        {
            OrderManager manager = new OrderManager();
            // Subscribed before the first AddOrder so that every addition is reported.
            manager.OnOrderAdded += delegate( Order o ) { Console.WriteLine( "added " + o.OrderID ); };
            manager.AddOrder( NewOrder( "A", "C1", 2.50m, 3 ) );
            manager.AddOrder( NewOrder( "B", "C2", 10m, 1 ) );
            manager.AddOrder( NewOrder( "C", "C1", 1.25m, 4 ) );

            foreach ( Order order in manager.GetOrderByCustomer( "C1" ) )
                Console.WriteLine( "C1 has " + order.OrderID );
            // Price times quantity summed: 2.50*3 + 10*1 + 1.25*4 = 22.50.
            Console.WriteLine( "total " + manager.GetTotalAmount() );

            JobManager jobs = new JobManager();
            ListBox box = new ListBox();
            jobs.LoadTypes( typeof( Order ).Assembly, box.Items );
            Print( "types", box.Items );
            jobs.LoadProperties( typeof( Order ), box.Items );
            Print( "properties", box.Items );
            jobs.LoadMethods( typeof( Order ), box.Items );
            Print( "methods", box.Items );
            jobs.LoadEvents( typeof( Order ), box.Items );
            Print( "events", box.Items );
            jobs.LoadFields( typeof( Order ), box.Items );
            Print( "fields", box.Items );

            Order first = (Order)manager.OrderList[0];
            // The property is looked up by its name at run time, so the next line reads the
            // changed value on the same object.
            jobs.SetPropertyValue( first, "CustomerCode", "C9" );
            Console.WriteLine( "CustomerCode of " + first.OrderID + " is now " + first.CustomerCode );

            Console.Write( jobs.GetCustomAttributeValue() );
        }
    }
}
