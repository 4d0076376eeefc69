/*
 * Shop operations keyed by content paths and ids. They refund all or part of an order, resend a
 * shop email, and return dashboard widget data. They also give paged, sorted and filtered product
 * and order listings. Two methods take an external checkout order id, one returning a Uri and the
 * other a bool.
 */
using System;
using System.Collections.Generic;
using TELTETEC.API;
using TELTETEC.API.Analytics.Chart;
using TELTETEC.API.Shop;

namespace TELTETEC.API
{
    public interface IShopProvider
    {
        /// <summary>
        /// Takes an amount, a whole-order flag and an order item index.
        /// </summary>
        RefundResult RefundOrder(ContentPath order, double amount, bool refundWholeOrder, int orderItemToRefund);
        bool ResendShopEmail(ContentPath order, ContentPath shopEmail);
        List<DashboardWidget> GetDashboardWidgetData(ContentPath shop);
        ProductListResult GetProducts(int shopId, int categoryId, int manufacturerId, int priceFrom, int priceTo, string sortBy, bool sortDesc, bool includeSubvariants, string searchTerm, int pageSize, int pageIndex);
        OrderListResult GetOrders(string orderStatus, int amountFrom, int amountTo, string dateFrom, string dateTo, string sortBy, bool sortDesc, string searchTerm, int pageSize, int pageIndex);
        Uri ProcessKlarnaCheckoutConfirmation(string klarna_order_id);
        bool ProcessKlarnaPush(string klarna_order_id);
    }
}
