/*
 * Flat data shapes for shop orders and products, plus result wrappers for a refund and for list
 * queries. Each list result pairs its items in the data field with a separate TotalCount property.
 */
using System;
using System.Collections.Generic;

namespace TELTETEC.API.Shop
{
    public class APIOrder
    {
        public int NodeId { get; set; }
        /// <summary>
        /// Identifiers here are plain values: NodeId is an int, and Guid is held as a string rather
        /// than a System.Guid.
        /// </summary>
        public string Guid { get; set; }
        public string Name { get; set; }
        public int LCID { get; set; }
        public bool IsDerived { get; set; }
        public string OrderStatus { get; set; }
        public string Forename { get; set; }
        public string Surname { get; set; }
        public string ShippingMethod { get; set; }
        public string PaymentMethod { get; set; }
        public double OrderTotal { get; set; }
        public string CurrencyCode { get; set; }
        //Meta
        public int CurrencyNodeId { get; set; }
        public System.DateTime ChangedDate { get; set; }
        public System.DateTime CreateDate { get; set; }
        /// <summary>
        /// ContentPath and ContentClass are plain strings here, unlike the ContentPath and Guid
        /// types used by SearchHit.
        /// </summary>
        public string ContentPath { get; set; }
        public string ContentClass { get; set; }
    }


    public class APIProduct
    {
        public int NodeId { get; set; }
        public string Guid { get; set; }
        public string Name { get; set; }
        public int LCID { get; set; }
        public bool IsDerived { get; set; }
        public bool HasVariants { get; set; }
        public double PriceExVat { get; set; }
        public string CategoryName { get; set; }
        //meta information
        public DateTime ChangedDate { get; set; }
        public DateTime CreateDate { get; set; }
        public int NumberInStock { get; set; }
        public string ContentPath { get; set; }
        public string ContentClass { get; set; }
    }


    public class RefundResult
    {
        public string Message { get; set; }
        public bool Success { get; set; }
    }


    public class ProductListResult
    {
        /// <summary>
        /// Items are exposed as a lowercase public field, while TotalCount beside it is a property.
        /// </summary>
        public List<APIProduct> data;
        public int TotalCount { get; set; }
    }

    public class OrderListResult
    {
        public List<APIOrder> data;
        public int TotalCount { get; set; }
    }

}
