namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums
{
    using System;

    /// <summary>
    /// Enum extension methods
    /// </summary>
    public static class EnumExtensionMethods
    {
        /// <summary>
        /// Determines whether [is standalone sr product] [the specified product].
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>
        ///   <c>true</c> if [is standalone sr product] [the specified product]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsStandaloneSRProduct(this ProductName product)
        {
            // Only these two products count as standalone SR products.
            return product == ProductName.PDSR || product == ProductName.PTSR;
        }

        /// <summary>
        /// Determines whether [is containing sr feature] [the specified product].
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>
        ///   <c>true</c> if [is containing sr feature] [the specified product]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsContainingSRFeature(this ProductName product)
        {
            // The products that contain the SR feature are the two standalone SR products plus the
            // CO and DR variants.
            return product == ProductName.PDSR ||
                product == ProductName.PDCO ||
                product == ProductName.PTSR ||
                product == ProductName.PTCO ||
                product == ProductName.PDDR ||
                product == ProductName.PTDR;
        }

        /// <summary>
        /// Determines whether [is containing base feature] [the specified product].
        /// </summary>
        /// <param name="product">The product.</param>
        /// <returns>
        ///   <c>true</c> if [is containing base feature] [the specified product]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsContainingBaseFeature(this ProductName product)
        {
            // The base feature is present in the BI, CO and DR products. The standalone SR
            // products are not part of this set.
            return product == ProductName.PDBI || 
                product == ProductName.PDCO || 
                product == ProductName.PTBI ||
                product == ProductName.PTCO || 
                product == ProductName.SDBI || 
                product == ProductName.STBI || 
                product == ProductName.PDDR || 
                product == ProductName.PTDR;
        }
        
        /// <summary>
        /// Get Product type for a given productname
        /// </summary>
        /// <param name="productName">The product name</param>
        /// <returns>Related ProductType</returns>
        public static ProductType GetProductTypeFromProductName(this ProductName productName)
        {
            ProductType type;

            // Product Name is always in the following format
            // 2 chars for type + license feature
            string productNameString = productName.ToString().Substring(0, 2);

            // For all ProductTypes: loop to find suitable type
            foreach (var productType in Enum.GetValues(typeof(ProductType)))
            {
                // The comparison is on the enum member name, so a ProductType member must be named
                // exactly like the two-letter prefix. For example, PTCO becomes "PT", which gives
                // ProductType.PT.
                if (productType.ToString() == productNameString)
                {
                    type = (ProductType)productType;
                    return type;
                }
            }

            // If we don't find a type, throw exception
            throw new Exception("Could not find product type for product name: " + productName.ToString());
        }

        /// <summary>
        /// Converts the specified Product name to its bi_series name
        /// </summary>
        /// <param name="productName">The Product name enum.</param>
        /// <returns>The equivalent bi_series name for a Product name or custom speech.</returns>
        public static ProductName GetBIProductName(this ProductName productName)
        {
            // An unknown prefix throws here before the type is ever mapped to a BI name.
            ProductType productType = GetProductTypeFromProductName(productName);
            return GetBIProductName(productType);
        }

        /// <summary>
        /// Converts the specified Product type to its bi_series name
        /// </summary>
        /// <param name="productType">The product type enum.</param>
        /// <returns>The equivalent bi_series name for a Product type or custom speech.</returns>
        public static ProductName GetBIProductName(this ProductType productType)
        {
            // Only the PD, PT, SD and ST types have a BI product; any other type throws.
            switch (productType)
            {
                case ProductType.PD:
                    return ProductName.PDBI;
                case ProductType.PT:
                    return ProductName.PTBI;
                case ProductType.SD:
                    return ProductName.SDBI;
                case ProductType.ST:
                    return ProductName.STBI;
                default:
                    throw new Exception("BI product does not exist for product type: " + productType.ToString());
            }
        }
    }
}
