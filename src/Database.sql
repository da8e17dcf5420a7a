CREATE TABLE UnitMaster (ID int IDENTITY(1,1) PRIMARY KEY, UnitName nvarchar(50));
CREATE TABLE employees (EmployeeID int IDENTITY(1,1) PRIMARY KEY, Title nvarchar(10), FirstName nvarchar(50), LastName nvarchar(50));
CREATE TABLE tblEmployeeTransaction (Id int IDENTITY(1,1) PRIMARY KEY, EmpId int,
  PaymentType nvarchar(50), Description nvarchar(200), Amount float, TransactionDate datetime);
CREATE TABLE Suppliers (SupplierID int IDENTITY(1,1) PRIMARY KEY, CompanyName nvarchar(100));
CREATE TABLE Customers (CustomerID int IDENTITY(1,1) PRIMARY KEY, ContactName nvarchar(100));
CREATE TABLE ProductMaster (ProductID int IDENTITY(1,1) PRIMARY KEY, ProductName nvarchar(100));
CREATE TABLE purchase (purchaseid int IDENTITY(1,1) PRIMARY KEY, SupplierID int,
  PurchaseDate datetime, DeliveryDate datetime, GrossAmount float, vat1 float, vat2 float, cst float,
  exsduty1 float, exsduty2 float, exsduty3 float, FinalAmount float, Status nvarchar(50), Address nvarchar(200), Mobile nvarchar(20));
CREATE TABLE PurchaseDetails (ID int IDENTITY(1,1) PRIMARY KEY, purchaseid int,
  ProductID int, Unit int,
  Quantity float, salesprice float, Gross float, Discount float, NetAmount float);
CREATE TABLE Orders (OrderID int IDENTITY(1,1) PRIMARY KEY, CustomerID int,
  OrderDate datetime, DeliveryDate datetime, GrossAmount float, NetAmount float, vat1 float, vat2 float, cst float,
  exsduty1 float, exsduty2 float, exsduty3 float, Status nvarchar(50), Address nvarchar(200), Mobile nvarchar(20));
CREATE TABLE [Order Details] (ID int IDENTITY(1,1) PRIMARY KEY, OrderID int,
  ProductID int, Unit int,
  Quantity float, salesprice float, Gross float, Discount float, NetAmount float);
CREATE TABLE User_tbl (id int IDENTITY(1,1) PRIMARY KEY, UserName nvarchar(50), Password nvarchar(50), FullName nvarchar(100));

INSERT INTO User_tbl (UserName, Password, FullName) VALUES ('admin', 'admin', 'Administrator');
INSERT INTO employees (Title, FirstName, LastName) VALUES ('Mr.', 'John', 'Smith'), ('Ms.', 'Mary', 'Jones');
INSERT INTO UnitMaster (UnitName) VALUES ('Nos');
INSERT INTO ProductMaster (ProductName) VALUES ('Widget');
INSERT INTO Suppliers (CompanyName) VALUES ('Acme Supplies');
INSERT INTO Customers (ContactName) VALUES ('Peter Brown');
INSERT INTO purchase (SupplierID, PurchaseDate, DeliveryDate, GrossAmount, vat1, vat2, cst, exsduty1, exsduty2, exsduty3, FinalAmount, Status, Address, Mobile)
  VALUES (1, '2026-01-15', '2026-01-20', 1000, 5, 2, 1, 1, 2, 3, 1140, 'Received', '1 Main Street', '5550100');
INSERT INTO PurchaseDetails (purchaseid, ProductID, Unit, Quantity, salesprice, Gross, Discount, NetAmount) VALUES (1, 1, 1, 10, 100, 1000, 0, 1000);
INSERT INTO Orders (CustomerID, OrderDate, DeliveryDate, GrossAmount, NetAmount, vat1, vat2, cst, exsduty1, exsduty2, exsduty3, Status, Address, Mobile)
  VALUES (1, '2026-02-03', '2026-02-05', 500, 535, 5, 2, 0, 0, 0, 0, 'Delivered', '2 High Street', '5550111');
INSERT INTO [Order Details] (OrderID, ProductID, Unit, Quantity, salesprice, Gross, Discount, NetAmount) VALUES (1, 1, 1, 5, 100, 500, 0, 500);
