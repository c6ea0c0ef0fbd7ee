namespace Together
{
  /// <summary>
  /// Values are set explicitly, so reordering members keeps their numbers.
  /// </summary>
  public enum TGPayingUser
  {
    ///非付费用户
    TGNonPayingUser = 0,
    ///小额付费用户
    TGSmallPaymentUser = 1,
    ///中额付费用户
    TGMediumPaymentUser = 2,
    ///大额付费用户
    TGLargePaymentUser = 3
  }
}
