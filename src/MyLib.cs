/*
 * Defines a custom description attribute, an order model, a customer class tagged with attributes,
 * an order store and a set of reflection helpers for a Windows Forms front end. OrderManager keeps
 * orders in one ArrayList, numbers each order as it is added and then raises its add event.
 * JobManager fills ListBox item collections with the types, properties, methods, events or fields
 * it finds by reflection, sets properties by name, and reads back the attribute texts placed on
 * Customer.
 */
using System;
using System.Collections;
using System.Text;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.IO.Ports;


namespace MyLib
{
    /// <summary>
    /// 自定义标签类
    /// </summary>
    public class MyCustomAttribute:Attribute
    {
        //存储描述信息的私有字段_description
        private string _description;
        /// <summary>
        /// Stores the text given in the attribute usage; Description only reads it back, so it
        /// cannot change after construction.
        /// </summary>
        public MyCustomAttribute(string description)
        {
            _description = description;
        }

        /// <summary>
        /// 获取存储描述信息的私有字段_description
        /// </summary>
        public string Description
        {
            get
            {
                return _description;
            }
        }


    }

    /// <summary>
    /// 订单类
    /// </summary>
    public class Order
    {
        private string _OrderID;
        private string _CustomerCode;
        private decimal _Price;
        private int _Quantity;

        /// <summary>
        /// 订单编号
        /// </summary>
        public string OrderID
        {
            get { return _OrderID; }
            set { _OrderID = value; }
        }

        /// <summary>
        /// 客户编号
        /// </summary>
        public string CustomerCode
        {
            get { return _CustomerCode; }
            set { _CustomerCode = value; }
        }

        /// <summary>
        /// 单价
        /// </summary>
        public decimal Price
        {
            get { return _Price; }
            set { _Price = value; }
        }

        /// <summary>
        /// 数量
        /// </summary>
        public int Quantity
        {
            get { return _Quantity; }
            set { _Quantity = value; }
        }
    }

    /// <summary>
    /// 客户类
    /// </summary>
    [MyCustom("客户类")]
    public class Customer
    {
        /// <summary>
        /// GetCustomAttributeValue reads these two attributes by position and prints them only when
        /// the method carries exactly two.
        /// </summary>
        [Description("测试方法")]
        [MyCustom("自定义特性的测试方法")]
        public void Test()
        {
        }
    }

    /// <summary>
    /// Signature of the handlers that AddOrder calls with the order it has just stored.
    /// </summary>
    public delegate void OnAddOrder( Order myOrder );

    public delegate void OnShowData(int index, int value);

    public class OrderManager
    {
        /// <summary>
        /// OrderList hands out this same list, so orders added through it skip the numbering and
        /// the event in AddOrder.
        /// </summary>
        private IList _MyOrders = new ArrayList();

        public IList OrderList
        {
            get { return _MyOrders; }
        }

        /// <summary>
        /// 根据客户查询订单
        /// </summary>
        public IList GetOrderByCustomer( string customer )
        {
            // A new list is built on each call, so an unmatched customer yields an empty list
            // rather than null.
            IList orderList = new ArrayList();

            foreach ( Order myOrder in _MyOrders )
            {
                // String.Equals compares ordinally and case-sensitively, so "c01" does not match
                // "C01".
                if ( myOrder.CustomerCode.Equals( customer ) )
                    orderList.Add( myOrder );
            }

            return orderList;
        }

        /// <summary>
        /// 计算订单总金额
        /// </summary>
        public decimal GetTotalAmount()
        {
            decimal ret = 0;
            foreach ( Order myOrder in _MyOrders )
            {
                // The product keeps decimal precision, e.g. price 2.50 times quantity 3 gives
                // 7.50. An empty list returns 0.
                ret += myOrder.Price * myOrder.Quantity;
            }
            return ret;
        }

        /// <summary>
        /// 增加订单
        /// </summary>
        public void AddOrder(Order myOrder )
        {
            // Count is read before the Add, so numbering starts at 1: with two orders stored, an
            // ID "A" becomes "A(3)". The caller's own object is changed.
            myOrder.OrderID += "(" + (_MyOrders.Count + 1).ToString() + ")";
            _MyOrders.Add( myOrder );

            // The backing delegate is null while there are no subscribers; it is raised after the
            // Add, so handlers already find the order in the list.
            if ( null != _OnOrderAdded )
                _OnOrderAdded( myOrder );
        }

        private event OnAddOrder _OnOrderAdded;

        /// <summary>
        /// Explicit accessors pass subscriptions through to the private backing event that AddOrder
        /// raises.
        /// </summary>
        public event OnAddOrder OnOrderAdded
        {
            add { _OnOrderAdded += value; }

            remove { _OnOrderAdded -= value; }
        }



    }

    public class JobManager
    {
        public void LoadTypes(Assembly asm, ListBox.ObjectCollection items)
        {
            Type[] types = asm.GetTypes();

            // Clearing first makes each call replace the list contents instead of appending to
            // them.
            items.Clear();

            foreach (Type type in types)
                items.Add(type);
        }

        public void LoadProperties(Type current, ListBox.ObjectCollection items)
        {

            // Static properties are left out; only public instance properties are listed.
            PropertyInfo[] props = current.GetProperties(BindingFlags.Instance | BindingFlags.Public);

            items.Clear();

            foreach (PropertyInfo prop in props)
                items.Add(prop);
        }

        public void LoadMethods(Type current, ListBox.ObjectCollection items)
        {
            // With no flags this returns public instance and static methods, including inherited
            // ones such as ToString.
            MethodInfo[] methods = current.GetMethods();

            items.Clear();

            foreach (MethodInfo method in methods)
                items.Add(method);

        }

        public void LoadEvents(Type current, ListBox.ObjectCollection items)
        {
            EventInfo[] events = current.GetEvents();

            items.Clear();

            foreach (EventInfo evt in events)
                items.Add(evt);
        }

        public void LoadFields(Type current, ListBox.ObjectCollection items)
        {
            // Lists private and other non-public instance fields, so for Order it shows its four
            // underscore fields.
            FieldInfo[] fields = current.GetFields(BindingFlags.Instance | BindingFlags.NonPublic );

            items.Clear();

            foreach (FieldInfo field in fields)
                items.Add(field);
        }

        public void SetPropertyValue( object instance, string propertyName, object value )
        {
            Type type = instance.GetType();
            // The lookup is by exact, case-sensitive name; an unknown name makes the method return
            // without doing anything.
            PropertyInfo prop = type.GetProperty( propertyName );

            if ( null == prop )
                return;

            // The null index argument means a plain, non-indexed property; the value must be
            // assignable to the property's type.
            prop.SetValue( instance, value, null );
        }

        public string GetCustomAttributeValue()
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("特性的值如下:--------------------------");

            // Passing false skips attributes inherited from base classes.
            object[] attributes = typeof(Customer).GetCustomAttributes(typeof(MyCustomAttribute),false);

            if( attributes.Length > 0)
            {
                MyCustomAttribute attribute = attributes[0] as MyCustomAttribute;
                sb.AppendLine(attribute.Description);
            }

            object[] methodAttributes = typeof(Customer).GetMethod("Test").GetCustomAttributes( false );

            // The first attribute is taken as the Description one and the second as the custom
            // one, matching the order they are written on Test.
            if( methodAttributes.Length ==2 )
            {
                DescriptionAttribute desAttr = methodAttributes[0] as DescriptionAttribute;
                MyCustomAttribute mca = methodAttributes[1] as MyCustomAttribute;

                sb.AppendLine(desAttr.Description);
                sb.AppendLine(mca.Description);
            }

            return sb.ToString();
        }


    }
}
